/*
 * Creates SqlSugar clients for the local MySQL database named by local_db, creates that database
 * through the mysql system schema, and checks an external database described by a PdaPlugin.
 * getInstance hands each caller a new client, which the services here dispose with using.
 * createDatabase ends by calling DbUpgradeConfig.initData once the schema exists.
 */
namespace EscortService.escort.service
{
    using EscortService.escort.constant;
    using EscortService.escort.service.config;
    using EscortService.escort.service.model.pda;
    using SqlSugar;
    using System;
    using System.Linq;
    using System.Reflection;
    using ToolsCommon.escort.util;

    using L = ToolsCommon.escort.util.LogUtil;

    public class DbHelper
    {
        /// <summary>
        /// Database name used both in config's connection string and in the CREATE DATABASE
        /// statement.
        /// </summary>
        private static string local_db = "escort_server";
        private static ConnectionConfig config = new ConnectionConfig()
        {
            ConnectionString = string.Format("server=127.0.0.1;port=3636;Database={0};Uid=root;Pwd=YOUR_DB_PASSWORD;CharSet=utf8mb4;min pool size=1", local_db),
            DbType = SqlSugar.DbType.MySql,
            IsAutoCloseConnection = true,
            InitKeyType = InitKeyType.Attribute
        };
        static DbHelper()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// Returns a new client on every call, so the caller owns and disposes it. Commands time
        /// out after 10 seconds, and the Aop hook logs each statement with its parameters as a
        /// name-to-value dictionary.
        /// </summary>
        public static SqlSugarClient getInstance()
        {
            return new SqlSugarClient(config) {
                Ado = {
                    CommandTimeOut = 10
                },
                Aop = {
                    OnLogExecuting = (sql, pars) =>
                    {
                        L.info(sql + "params:"+ ConvertUtil.toString(pars.ToDictionary(it => it.ParameterName, it => it.Value)));
                    }
                } 
            };
        }
        public static void createDatabase()
        {
            // IF NOT EXISTS lets repeated calls succeed. The name is formatted into the text
            // because identifiers cannot be bound as parameters.
            string sqlDb = string.Format("CREATE DATABASE IF NOT EXISTS {0} DEFAULT CHARACTER SET utf8mb4 DEFAULT COLLATE utf8mb4_general_ci", local_db);
            // Connects to the mysql system schema because the target database may not exist yet.
            ConnectionConfig config = new ConnectionConfig()
            {
                ConnectionString = "server=127.0.0.1;port=3636;Database=mysql;Uid=root;Pwd=YOUR_DB_PASSWORD;CharSet=utf8mb4;min pool size=1",
                DbType = SqlSugar.DbType.MySql,
                IsAutoCloseConnection = true,
                InitKeyType = InitKeyType.Attribute
            };
            using (SqlSugarClient db = new SqlSugarClient(config))
            {
                db.Ado.CommandTimeOut = 10;
                db.Ado.ExecuteCommand(sqlDb);
            }
            DbUpgradeConfig.initData();//库信息创建后初始化表数据
        }

        /// <summary>
        /// Reports failure through error instead of throwing. A blank error means the plugin's
        /// database answered a trivial select within 10 seconds; a build problem or any exception
        /// fills error instead.
        /// </summary>
        public static void testConnection(PdaPlugin plugin,out string error)
        {
            error = "";
            try
            {
                ConnectionConfig config = buildConfig(plugin, out error);
                if (Assert.isNotBlank(error))
                {
                    return;
                }
                using (SqlSugarClient db = new SqlSugarClient(config))
                {
                    db.Ado.CommandTimeOut = 10;
                    db.Ado.ExecuteCommand("select 1 ");
                }
            }
            catch (System.Exception e)
            {
                error = "测试连接失败:" + e.Message;
                L.error("测试连接失败", e);
            }

        }


        /// <summary>
        /// Picks the provider and template from the plugin type's dbType, and error is always left
        /// blank. An unknown dbType leaves DbType unset and the template empty, so the connection
        /// string is empty.
        /// </summary>
        private static ConnectionConfig buildConfig(PdaPlugin plugin, out string error)
        {
            error = "";          
            string dbType = PosPluginType.valueOf(plugin.pluginCode).dbType;
            ConnectionConfig config = new ConnectionConfig()
            {
                IsAutoCloseConnection = true,
                InitKeyType = InitKeyType.Attribute
            };
            string connectionTemplate = "";
            if (dbType.Equals(PosDbType.SQLSERVER))
            {
                // The SQL Server template puts {1} right after the host, so the port is blanked;
                // this also changes the caller's plugin object.
                plugin.dbPort = "";
                config.DbType = SqlSugar.DbType.SqlServer;
                connectionTemplate = "server={0}{1};Database={2};Uid={3};Pwd={4};MultipleActiveResultSets=true";
            }
            else if (dbType.Equals(PosDbType.MYSQL))
            {
                config.DbType = SqlSugar.DbType.MySql;
                connectionTemplate = "server={0};port={1};Database={2};Uid={3};Pwd={4};CharSet=utf8mb4;min pool size=1";
            }
            else if (dbType.Equals(PosDbType.PG_SQL))
            {
                config.DbType = SqlSugar.DbType.PostgreSQL;
                connectionTemplate = "HOST={0};PORT={1};Database={2};USER ID={3};PASSWORD={4}";
            }
            config.ConnectionString = string.Format(connectionTemplate, plugin.dbHost, plugin.dbPort, plugin.dbName, plugin.dbUser, plugin.dbPwd);

            return config;
        }
    }
}
