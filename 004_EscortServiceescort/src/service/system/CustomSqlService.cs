/*
 * Runs an arbitrary SQL string against the local database and always answers in tabular form. A
 * select returns its rows; other statements and failures return a one-row, one-column result named
 * result holding a message. The DataTable and List<object> variants follow the same path and
 * differ only in the shape returned.
 */
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Data;

namespace EscortService.escort.service.system
{
    public class CustomSqlService
    {

        public static DataTable customSql(string sql)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                try
                {
                    // Leading whitespace is ignored and case does not matter. Any text not
                    // starting with select, such as a with or show query, goes to ExecuteCommand
                    // and reports the affected row count.
                    if (sql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase))
                    {
                        return db.Ado.GetDataTable(sql);
                    }
                    else
                    {
                        int i = db.Ado.ExecuteCommand(sql);
                        return buildTable(db, string.Format("受影响行数：{0}", i));
                    }
                }
                catch (System.Exception e)
                {
                    // Errors are turned into a result row instead of propagating, so callers
                    // receive the message as data.
                    return buildTable(db, string.Format("执行异常：{0}", e.Message));
                }
            }
        }

        /// <summary>
        /// Builds the message row by selecting a bound parameter, after stripping single quotes
        /// from the message.
        /// </summary>
        private static DataTable buildTable(SqlSugarClient client,string result)
        {
            string sql = "select @result as result ";
            return client.Ado.GetDataTable(sql, new SugarParameter[] { new SugarParameter("@result", result.Replace("'", "")) });
        }

        public static List<object> customSqlList(string sql)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                try
                {
                    if (sql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase))
                    {
                        return db.Ado.SqlQuery<object>(sql);
                    }
                    else
                    {
                        int i = db.Ado.ExecuteCommand(sql);
                        return buildList(db, string.Format("受影响行数：{0}", i));
                    }
                }
                catch (System.Exception e)
                {
                    return buildList(db, string.Format("执行异常：{0}", e.Message));
                }
            }
        }

        private static List<object> buildList(SqlSugarClient client, string result)
        {
            string sql = "select @result as result ";
            return client.Ado.SqlQuery<object>(sql, new SugarParameter[] { new SugarParameter("@result", result.Replace("'", "")) });
        }


    }
}
