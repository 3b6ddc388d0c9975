using System;

namespace EscortService.escort.service.model.pda
{
    /// <summary>
    /// A serializable settings object with no table mapping: pluginCode selects the plugin assembly
    /// in PluginBaseService, and the other fields describe a database connection.
    /// </summary>
    [Serializable]
    public class PdaPlugin
    {
        public string pluginCode { set; get; }
        public string dbTypeCode { set; get; }
        public string dbHost { set; get; }
        public string dbPort { set; get; }
        public string dbUser { set; get; }
        public string dbPwd { set; get; }
        public string dbName { set; get; }
    }
}
