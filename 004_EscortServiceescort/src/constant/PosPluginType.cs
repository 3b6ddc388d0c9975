/*
 * Describes each cash-register plugin and builds its type map. Every plugin gets the five service
 * keys, mapped to assembly-qualified type names under its namespace, and a plugin may add
 * kitchen-screen keys. The assembly is expected as code.dll in the application's base directory.
 * toList builds fresh instances on each call, and valueOf scans that list.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace EscortService.escort.constant
{
    /// <summary>
    /// The POS plugins: where each one's assembly lies, and which class implements each interface
    /// key that PluginBaseService asks for. Serializable, as AssemblyTool hands it to another
    /// AppDomain.
    /// </summary>
    [Serializable]
    public class PosPluginType
    {
        public string code { get; set; }
        public string name { get; set; }
        public string dbType { get; set; }
        public string assemblyName { get; set; }
        public Dictionary<string, string> typeDict { get; set; }

        /// <summary>
        /// Example: code X with namespace X maps BasicService to "X.pda.BasicService, X", the part
        /// after the comma being the assembly, and the kds key KdsOrderService to
        /// "X.kds.KdsOrderService, X".
        /// </summary>
        private static PosPluginType build(string code, string name, string dbType, string ns, params string[] kdsKeys)
        {
            Dictionary<string, string> typeDict = new Dictionary<string, string>
            {
                { "BasicService", string.Format("{0}.pda.BasicService, {1}", ns, code) },
                { "OrderService", string.Format("{0}.pda.OrderService, {1}", ns, code) },
                { "UserService", string.Format("{0}.pda.UserService, {1}", ns, code) },
                { "PluginService", string.Format("{0}.pda.PluginService, {1}", ns, code) },
                { "DbConfigService", string.Format("{0}.database.DbConfigService, {1}", ns, code) }
            };
            foreach (string key in kdsKeys)
            {
                // Indexer assignment, so a kds key equal to a base key would replace it rather
                // than throw.
                typeDict[key] = string.Format("{0}.kds.{1}, {2}", ns, key, code);
            }
            // assemblyName holds a full file path, not a bare assembly name.
            return new PosPluginType()
            {
                code = code,
                name = name,
                dbType = dbType,
                assemblyName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, code + ".dll"),
                typeDict = typeDict
            };
        }

        public static PosPluginType MiteDex()
        {
            return build("MiteDex", "MiteDex", PosDbType.URL, "MiteDex");
        }

        public static PosPluginType GalveVo()
        {
            // Of the two plugins in toList, only this one also maps the two kitchen-screen keys.
            return build("GalveVo", "GalveVo", PosDbType.SQLSERVER, "GalveVo", "KdsBasicService", "KdsOrderService");
        }

        public static PosPluginType valueOf(string code)
        {
            foreach (PosPluginType entry in toList())
            {
                // Ordinal, case-sensitive match; an unknown or null code falls through and returns
                // null.
                if (entry.code.Equals(code))
                {
                    return entry;
                }
            }
            return null;
        }

        public static List<PosPluginType> toList()
        {
            return new List<PosPluginType>
            {
                MiteDex(),
                GalveVo()
            };
        }
    }
}
