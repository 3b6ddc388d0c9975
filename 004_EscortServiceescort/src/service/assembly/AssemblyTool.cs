namespace EscortService.escort.service.assembly {
    using EscortService.escort.constant;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using ToolsCommon.escort.util;

    /// <summary>
    /// Loads each point-of-sale plugin into its own AppDomain so that it can be unloaded again.
    /// </summary>
    public class AssemblyTool {

        /// <summary>
        /// These maps are static, so every instance shares the same loaded domains.
        /// </summary>
        private static Dictionary<string, Assembly> proxyDict = new Dictionary<string, Assembly>();
        private static Dictionary<string, AppDomain> domainDict = new Dictionary<string, AppDomain>();


        private static AssemblyTool INSTANCE;

        public static AssemblyTool getInstance() {
            if (INSTANCE == null) {
                INSTANCE = new AssemblyTool();
            }
            return INSTANCE;
        }

        public void loadAssembly(string posCode, out string error) {
            error = "";
            var pluginType = PosPluginType.valueOf(posCode);
            // A plugin that is already loaded is left as it is, and no error is reported.
            if (Assert.nonEmpty(domainDict) && domainDict.ContainsKey(pluginType.code)) {
                return;
            }
            if (Assert.isBlank(pluginType.assemblyName)) {
                error = "动态库加载失败，动态库未配置";
                LogUtil.info(error + pluginType.code);
                return;
            }
            // The new domain takes this domain's settings (its folder), as .NET gives it; Mono would
            // give it the first domain's, where EscortService may not lie.
            AppDomain domain = AppDomain.CreateDomain(posCode, null, AppDomain.CurrentDomain.SetupInformation);
            // The proxy is built inside the new domain and reached across the boundary. This makes
            // LoadFrom pull the plugin into that domain, not this one.
            ObjectProxy op = domain.CreateInstanceAndUnwrap(Assembly.GetAssembly(typeof(ObjectProxy)).FullName, typeof(ObjectProxy).ToString()) as ObjectProxy;
            try {
                op.loadDll(pluginType);
            } catch {
                // A failed load unloads its domain, so retries leave none behind.
                AppDomain.Unload(domain);
                throw;
            }

            // The domain is registered only after loadDll returns.
            domainDict.Add(pluginType.code, domain);
            LogUtil.info("动态库加载成功：：" + pluginType.code);
        }

        /// <summary>
        /// An unknown code is ignored. The entry is removed before Unload, so it is forgotten even
        /// if the unload throws.
        /// </summary>
        public void unLoad(string posCode, out string error) {
            error = "";
            if (Assert.nonEmpty(domainDict)&& domainDict.ContainsKey(posCode)) {
                var domain = domainDict[posCode];
                domainDict.Remove(posCode);
                AppDomain.Unload(domain);
            }
        }
    }

    /// <summary>
    /// class to proxy the processing class, used to load assembly,you call the proxy class to invoke assembly object
    /// </summary>
    class ObjectProxy : MarshalByRefObject {
        private Assembly assembly;
        public void loadDll(PosPluginType pluginType) {
            this.assembly = Assembly.LoadFrom(pluginType.assemblyName);
        }
    }

    /// <summary>
    /// Serializable, so it is copied by value across domain boundaries.
    /// </summary>
    [Serializable]
    public class InvokeData {
        public string posCode { get; set; }

        public string fullClassName { get; set; }

        public string methodName { get; set; }

        public object[] param { get; set; }
    }
}
