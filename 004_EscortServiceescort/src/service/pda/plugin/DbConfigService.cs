/*
 * Passes database connection settings held in a PdaPlugin to an IDbConfigService plugin object,
 * either to reset the live connection or to test a configuration. Both methods map the plugin's
 * host, database name, user and password onto a ConfigBO. They report failure through error rather
 * than by throwing.
 */
namespace EscortService.escort.service.pda.plugin
{
    using EscortService.escort.service.model.pda;
    using PosTunnel.database;
    using PosTunnel.database.bo;
    using System;
    using System.Reflection;
    using ToolsCommon.escort.util;

    public class DbConfigService : PluginBaseService
    {
        static DbConfigService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static void resetDbConfig(out string error)
        {
            try
            {
                PdaPlugin plugin;
                // This createInstance overload also hands back the PdaPlugin whose settings are
                // applied. A created object that is not an IDbConfigService ends in the catch.
                object instance = createInstance("DbConfigService", out plugin, out error);
                if (Assert.isNotBlank(error))
                {
                    return;
                }
                (instance as IDbConfigService).resetConnection(new ConfigBO { dataSource = plugin.dbHost, dbName = plugin.dbName, userId = plugin.dbUser, userPwd = plugin.dbPwd }, out error);
            }
            catch (Exception exception)
            {
                LogUtil.error("重置连接失败", exception);
                error = "重置连接失败" + exception.Message;
            }
        }

        /// <summary>
        /// Unlike resetDbConfig, the settings come from the caller's PdaPlugin. Returns false when
        /// creation fails, the test fails or anything throws.
        /// </summary>
        public static bool testConfig(PdaPlugin plugin, out string error)
        {
            try
            {
                object instance = createInstance("DbConfigService", plugin, out error);
                if (Assert.isNotBlank(error))
                {
                    return false;
                }
                return (instance as IDbConfigService).testConnection(new ConfigBO { dataSource = plugin.dbHost, dbName = plugin.dbName, userId = plugin.dbUser, userPwd = plugin.dbPwd }, out error);
            }
            catch (Exception exception)
            {
                LogUtil.error("重置连接失败", exception);
                error = "重置连接失败" + exception.Message;
            }
            return false;
        }
    }
}
