/*
 * A key-value settings store over the SysConfig table, keyed by code alone or by code plus name,
 * with the value kept in the context column. Each save first looks the row up, then updates or
 * inserts it. Plugin settings are stored under PLUGIN_CONFIG as Base64 of their serialized form
 * and are read back the same way.
 */
using EscortService.escort.service.model.system;
using SqlSugar;
namespace EscortService.escort.service.system
{
    using EscortService.escort.service.model.pda;
    using System.Reflection;
    using ToolsCommon.escort.util;

    public class ConfigService
    {
        /// <summary>
        /// Config codes used as SysConfig.code values; only PLUGIN_CONFIG is read or written in
        /// this class.
        /// </summary>
        public static readonly string LOCAL_PORT = "local_port";

        public static readonly string SERVICE_HOST = "host_server";

        public static readonly string PLUGIN_CONFIG = "plugin_config";

        public static readonly string USER_CONFIG = "user_config";

        public static readonly string PDA_APP_VERSION = "pda_app_version";

        public static readonly string KDS_CONFIG = "kds_config";
        static ConfigService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// Upsert by code alone: it updates every row with that code whatever its name, or
        /// otherwise inserts a row without setting name.
        /// </summary>
        public static void saveOrUpdate(string code, string content)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                SysConfig conf = db.Queryable<SysConfig>().Where(it => it.code.Equals(code)).First();
                if (Assert.isNotNull(conf))
                {
                    db.Updateable<SysConfig>().SetColumns(it => new SysConfig()
                    {
                        context = content
                    }).Where(it => it.code.Equals(code)).ExecuteCommand();
                }
                else
                {
                    conf = new SysConfig()
                    {
                        context = content,
                        code = code
                    };
                    db.Insertable<SysConfig>(conf).ExecuteCommand();
                }
            }
        }
        /// <summary>
        /// Returns the first row with this code, or null when none exists; queryPlugin relies on
        /// that null.
        /// </summary>
        public static SysConfig queryConfig(string code)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Queryable<SysConfig>().Where(it => it.code.Equals(code)).First();
            }
        }
        /// <summary>
        /// Same upsert as the single-key overload, but matched on code and name together, so one
        /// code can hold several named entries.
        /// </summary>
        public static void saveOrUpdate(string code, string name, string content)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                SysConfig conf = db.Queryable<SysConfig>().Where(it => it.code.Equals(code) && it.name.Equals(name)).First();
                if (Assert.isNotNull(conf))
                {
                    db.Updateable<SysConfig>().SetColumns(it => new SysConfig()
                    {
                        context = content
                    }).Where(it => it.code.Equals(code) && it.name.Equals(name)).ExecuteCommand();
                }
                else
                {
                    conf = new SysConfig()
                    {
                        context = content,
                        code = code,
                        name = name
                    };
                    db.Insertable<SysConfig>(conf).ExecuteCommand();
                }
            }
        }

        public static SysConfig queryConfig(string code, string name)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Queryable<SysConfig>().Where(it => it.code.Equals(code) && it.name.Equals(name)).First();
            }
        }

        /// <summary>
        /// Serializes the plugin with ConvertUtil, Base64-encodes the text and stores it as
        /// PLUGIN_CONFIG's content, replacing any earlier value.
        /// </summary>
        public static void savePlugin(PdaPlugin plugin)
        {
            string content = Base64Util.Base64Encode(ConvertUtil.toString(plugin));
            saveOrUpdate(PLUGIN_CONFIG, content);
        }

        /// <summary>
        /// Reverses savePlugin, and returns null when no plugin has been saved.
        /// </summary>
        public static PdaPlugin queryPlugin()
        {
            SysConfig conf = queryConfig(PLUGIN_CONFIG);
            if (Assert.isNotNull(conf))
            {
                return ConvertUtil.toObject<PdaPlugin>(Base64Util.Base64Decode(conf.context));
            }
            return null;
        }
    }
}
