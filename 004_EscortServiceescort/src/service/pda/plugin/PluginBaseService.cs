/*
 * Creates and caches plugin implementation objects and wraps calls to them. createInstance gets
 * the plugin either from ConfigService or from the caller, loads its assembly, looks up the type
 * name for the requested key in PosPluginType's typeDict, creates it with Activator and caches it
 * under "pluginCode:key". Errors come back through an out string, where an empty string means
 * success, and exceptions are turned into that string rather than thrown. resetInstances empties
 * the cache, so the next createInstance builds new objects. executeMethod runs a subclass callback
 * with the same error handling and logs every result.
 */
using EscortService.escort.constant;
using EscortService.escort.service.assembly;
using EscortService.escort.service.model.pda;
using EscortService.escort.service.system;
using ToolsCommon.escort.util;
using System;
using System.Collections.Generic;

namespace EscortService.escort.service.pda.plugin
{
    /// <summary>
    /// Base for plugin-backed services. Every subclass shares one static cache that maps a
    /// plugin code and interface key to one instance.
    /// </summary>
    public class PluginBaseService
    {
        /// <summary>
        /// A call with no arguments that returns a list, so executeMethod can wrap any plugin call.
        /// </summary>
        protected delegate List<T> CallbackMethod<T>();

        private static Dictionary<string, object> keyInstances = new Dictionary<string, object>();

        public static void resetInstances()
        {
            if (Assert.isNotNull(keyInstances))
            {
                keyInstances.Clear();
            }
        }

        /// <summary>
        /// Same as the three-argument overload, with the resolved plugin discarded.
        /// </summary>
        public static object createInstance(string key, out string error)
        {
            PdaPlugin plugin = null;
            return createInstance(key, out plugin, out error);
        }

        public static object createInstance(string key, out PdaPlugin plugin, out string error)
        {
            error = "";
            plugin = null;
            try
            {
                // A missing plugin configuration is reported as an error and null is returned.
                plugin = ConfigService.queryPlugin();
                if (Assert.isNull(plugin))
                {
                    error = "收银系统未配置";
                    return null;
                }
                // The assembly is loaded before the cache lookup, so this runs on every call,
                // including cache hits, and any error it reports stops the call.
                AssemblyTool.getInstance().loadAssembly(plugin.pluginCode, out error);
                if (Assert.isNotBlank(error))
                {
                    return null;
                }
                object item = null;
                // The cache key is the plugin code with the interface key, so each plugin keeps its
                // own instances.
                if (Assert.isNotNull(keyInstances) && keyInstances.ContainsKey(plugin.pluginCode + ":" + key))
                {
                    return keyInstances[plugin.pluginCode + ":" + key];
                }
                PosPluginType pluginType = PosPluginType.valueOf(plugin.pluginCode);
                // A plugin without a type table, or without this key in it, yields an "interface
                // not configured" error.
                if (Assert.isNull(pluginType.typeDict) || !pluginType.typeDict.ContainsKey(key))
                {
                    error = "接口未配置";
                    return null;
                }
                // If the type name cannot be resolved, GetType returns null, CreateInstance then
                // throws, and the catch below turns that into the error string.
                Type type = Type.GetType(pluginType.typeDict[key]);
                item = Activator.CreateInstance(type);
                // The instance is cached only after it has been created.
                keyInstances[plugin.pluginCode + ":" + key] = item;
                return item;
            } catch (Exception exc)
            {
                error = "收银配置加载异常：" + exc.Message;
                return null;
            }
        }

        /// <summary>
        /// Uses the caller's plugin instead of reading the configuration; a null plugin throws
        /// inside the try and comes back as an error.
        /// </summary>
        public static object createInstance(string key, PdaPlugin plugin, out string error)
        {
            error = "";
            try
            {
                AssemblyTool.getInstance().loadAssembly(plugin.pluginCode, out error);
                if (Assert.isNotBlank(error))
                {
                    return null;
                }
                object item = null;
                if (Assert.isNotNull(keyInstances) && keyInstances.ContainsKey(plugin.pluginCode + ":" + key))
                {
                    return keyInstances[plugin.pluginCode + ":" + key];
                }
                PosPluginType pluginType = PosPluginType.valueOf(plugin.pluginCode);
                if (Assert.isNull(pluginType.typeDict) || !pluginType.typeDict.ContainsKey(key))
                {
                    error = "接口未配置";
                    return null;
                }
                Type type = Type.GetType(pluginType.typeDict[key]);
                item = Activator.CreateInstance(type);
                keyInstances[plugin.pluginCode + ":" + key] = item;
                return item;
            }
            catch (Exception exc)
            {
                error = "收银配置加载异常：" + exc.Message;
                return null;
            }
        }

        /// <summary>
        /// Returns the callback's list, or null when service is null or the callback throws. The
        /// finally block logs the error text and the result in every case, including success with
        /// an empty error.
        /// </summary>
        protected List<T> executeMethod<T>(out string error, object service, CallbackMethod<T> callback)
        {
            error = "";
            List<T> res = null;
            try
            {
                if (Assert.isNotNull(service))
                {
                    res = callback();
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exc)
            {
                error = "调用接口异常";
                LogUtil.error(error, exc);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]调用结果：{1}", error, ConvertUtil.toString(res)));
            }
            return res;
        }
    }
}
