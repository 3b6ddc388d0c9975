/*
 * Runs hand-written SQL for single values and for the menu check data used when orders are placed.
 * Every scalar query goes through findExecute, which reads the first column of the first row as a
 * string. If there is no row, the value is null or the query throws, findExecute returns a
 * per-method default instead. Callers then convert the result with ObjToInt. Each public helper
 * opens and disposes its own client, so the helpers run outside any transaction their caller
 * holds.
 */
using GalveVo.pda.dto;
using SqlSugar;
using SqlSugar.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using ToolsCommon.escort.util;

namespace GalveVo.pda.service
{
    public class CustomSqlService
    {

        /// <summary>
        /// 判断sql版本
        /// </summary>
        /// <param name="client"></param>
        /// <returns></returns>
        public static bool gtSqlVersion(SqlSugarClient client)
        {
            string sql = "select DATABASEPROPERTYEX('master','version') as version ";
            // A failed or empty lookup yields the default 500, which is not above 600, so the
            // result is false in that case.
            return findExecute(client, sql, 500).ObjToInt() > 600;
        }


        /// <summary>
        /// 服务器站位
        /// </summary>
        /// <returns></returns>
        public static int station()
        {
            string sql = "select id from station";
            using (SqlSugarClient client = database.DbHelper.getInstance())
            {
                return findExecute(client, sql, 0).ObjToInt();
            }

        }

        public static int findOrderId(string tableId)
        {
            // max over no rows gives NULL, so a table with no unpaid order yields -1 through the
            // default in executeToInt.
            string sql = "select max(id) as orderId from orders where isPayoff = 0 and tableId=@tableId";
            return executeToInt(sql, new { tableId = tableId });
        }

        public static int payoff(int orderId)
        {
            string sql = "select isPayoff as orderId from orders where id=" + orderId;
            using (SqlSugarClient client = database.DbHelper.getInstance())
            {
                return findExecute(client, sql, 1).ObjToInt();
            }
        }
        public static int dishAddNum(int orderId)
        {
            // Looks only at rows with obtyp 0 or 2; rows with obtyp 1 are left to cancelAddNum.
            // With no matching rows the result is -1.
            string sql = "select max(oban) as oban from odba where oboi=" + orderId + " and obtyp in (0,2) ";

            return executeToInt(sql);
        }

        public static int cancelAddNum(int orderId)
        {
            string sql = "select max(oban) as oban from odba where oboi=" + orderId + " and obtyp = 1 ";

            return executeToInt(sql);
        }


        public static int findOrder(string serial)
        {
            string sql = "select orderId from detail where borrowtime = @serial";

            // A null serial is sent as an empty string, and no match gives -1.
            return executeToInt(sql, new { serial = serial ?? "" });
        }

        /// <summary>
        /// 查询菜品校验对象
        /// </summary>
        /// <param name="menuIds"></param>
        /// <returns></returns>
        public static Dictionary<int, CheckMenu> queryTodict(List<int> menuIds)
        {
            if (Assert.isEmpty(menuIds))
            {
                return new Dictionary<int, CheckMenu>();
            }
            using (SqlSugarClient client = database.DbHelper.getInstance())
            {
                string ids = string.Join(",", menuIds.ToArray());
                // The IN list is built from the integer ids, so [3,7] gives "in (3,7)". The inner
                // join to category drops menus without a matching category, while the left join
                // keeps menus that have no stca row.
                string sql = @"select a.id as menuId,a.name as menuName,b.scsn,b.scna,c.id as categoryId,c.name as categoryName,a.quantity,
	                a.unit1,a.price1,a.unit2,a.price2,a.unit3,a.price3,profitrate,eprofit1, eprofit2, eprofit3  
                    from menu a left join stca b on a.scsn=b.scsn inner join category c on a.categoryId=c.id where a.id in (" + ids + ")";
                List<CheckMenu> checks = client.Ado.SqlQuery<CheckMenu>(sql).ToList();
                var checkDict = new Dictionary<int, CheckMenu>();
                foreach (CheckMenu it in checks)
                {
                    // Add throws if two rows carry the same menuId, so callers pass distinct ids.
                    checkDict.Add(it.menuId, it);
                }
                return checkDict;
            }
        }

        public static int executeToInt(string sql)
        {
            return executeToInt(sql, null);
        }

        private static int executeToInt(string sql, object parameters)
        {
            using (SqlSugarClient client = database.DbHelper.getInstance())
            {
                // Uses -1 as the default, so callers treat a result of 0 or less as "not found".
                return findExecute(client, sql, -1, parameters).ObjToInt();
            }
        }
        /// <summary>
        /// 自定义SQL执行
        /// </summary>
        /// <param name="client"></param>
        /// <param name="sql"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>

        public static object findExecute(SqlSugarClient client, string sql, object defValue)
        {
            return findExecute(client, sql, defValue, null);
        }

        private static object findExecute(SqlSugarClient client, string sql, object defValue, object parameters)
        {
            try
            {
                // Rows are read as strings so that one path serves every scalar query; only
                // values[0] is used.
                List<string> values = client.Ado.SqlQuery<string>(sql, parameters).ToList();
                if (Assert.isNotNull(values) && values.Count > 0 && Assert.isNotNull(values[0]))
                {
                    return values[0];
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so callers only ever see the default
                // value.
                LogUtil.error("自定义SQL查询异常", e);
            }
            return defValue;
        }
    }
}
