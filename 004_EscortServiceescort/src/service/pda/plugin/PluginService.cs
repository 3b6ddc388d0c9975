/*
 * A lazily created singleton that exposes the plugin's version through the IPluginService
 * implementation it gets from createInstance under the key "PluginService". Each getInstance call
 * resolves the implementation again and stores it in a static field; on error, the error is logged
 * and the field keeps its previous value.
 */
using PosTunnel.pda;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;
using System;

namespace EscortService.escort.service.pda.plugin
{
    public class PluginService : PluginBaseService
    {
        private static PluginService INSTANCE;

        private static IPluginService pluginService;

        static PluginService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static PluginService getInstance()
        {
            if (Assert.isNull(INSTANCE))
            {
                INSTANCE = new PluginService();
            }
            string error = "";
            object serv = createInstance("PluginService", out error);
            if (Assert.isNotBlank(error))
            {
                LogUtil.error(error);
            }
            else
            {
                pluginService = serv as IPluginService;
            }
            return INSTANCE;
        }

        /// <summary>
        /// Returns null with an error when no implementation has been resolved or the call throws.
        /// </summary>
        public PluginBO pluginVersion(out string error)
        {
            error = "";
            try
            {
                if (Assert.isNotNull(pluginService))
                {
                    return pluginService.pluginVersion();
                }
                error = "实例化对象为空";
            }
            catch (Exception exc)
            {
                error = "调用接口异常";
                LogUtil.error(error, exc);
            }
            return null;
        }
    }
}
