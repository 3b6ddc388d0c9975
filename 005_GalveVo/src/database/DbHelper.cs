/*
 * Keeps one SQL Server connection setting for the whole process and builds SqlSugar clients from
 * it. resetConnection must succeed before getInstance returns a client. A reset first runs a
 * trivial query on a throwaway client built from the new settings, and it stores them only if that
 * query succeeds. Each client logs its SQL with parameters through LogUtil and has a 10-second
 * command timeout.
 */
using SqlSugar;
using ToolsCommon.escort.util;
using System;
using System.Linq;
using System.Reflection;
using PosTunnel.database.bo;

namespace GalveVo.database
{
    public class DbHelper
    {
        /// <summary>
        /// Null until the first successful resetConnection; a failed reset leaves any earlier value
        /// in place.
        /// </summary>
        private static SqlSugar.ConnectionConfig connectionConfig;

        static DbHelper()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static SqlSugarClient getInstance()
        {
            // Callers get null rather than an exception while no setting has been accepted, so
            // they must check the result.
            if (connectionConfig == null)
            {
                LogUtil.error("数据库未配置");
                return null;
            }
            return new SqlSugarClient(connectionConfig) { Ado = { CommandTimeOut = 10 }, Aop = { OnLogExecuting = (sql, pars) => { LogUtil.info(sql + "params:" + ConvertUtil.toString(pars.ToDictionary(it => it.ParameterName, it => it.Value))); } } };
        }

        public static bool testConnection(ConfigBO configBO, out string error)
        {
            error = "";

            if (Assert.isNull(configBO))
            {
                error = "数据库参数对象不能为空";
                return false;
            }

            try
            {
                // A separate client, disposed at the end of the block, keeps a failing test from
                // touching the shared setting.
                using (SqlSugarClient testInstance = new SqlSugarClient(buildConfig(configBO)))
                {
                    testInstance.Ado.CommandTimeOut = 10;
                    testInstance.Aop.OnLogExecuting = (sql, pars) => { LogUtil.info(sql + "params:" + ConvertUtil.toString(pars.ToDictionary(it => it.ParameterName, it => it.Value))); };

                    // Any login, network or timeout failure surfaces here as an exception and is
                    // turned into the false result and the error text.
                    testInstance.Ado.GetString("select getdate()");
                }
                return true;
            }
            catch (Exception e)
            {
                error = "连接数据库失败：" + e.Message;
                LogUtil.error("连接数据库失败：", e);
            }
            return false;
        }

        public static bool resetConnection(ConfigBO configBO, out string error)
        {
            //重置连接前，先测试配置连接是否可用
            if (testConnection(configBO, out error))
            {
                connectionConfig = buildConfig(configBO);
                return true;
            }
            return false;
        }

        private static SqlSugar.ConnectionConfig buildConfig(ConfigBO configBO)
        {
            SqlSugar.ConnectionConfig connectionConfig = new SqlSugar.ConnectionConfig();
            connectionConfig.ConnectionString = string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3};MultipleActiveResultSets=true", configBO.dataSource, configBO.dbName, configBO.userId, configBO.userPwd);
            connectionConfig.DbType = DbType.SqlServer;
            // The connection is closed after each operation, so clients need no explicit Close.
            connectionConfig.IsAutoCloseConnection = true;
            // Attribute mode makes SqlSugar read keys and identity columns from SugarColumn
            // attributes, as on the DTO classes.
            connectionConfig.InitKeyType = InitKeyType.Attribute;
            return connectionConfig;
        }
    }
}
