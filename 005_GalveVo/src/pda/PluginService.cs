/*
 * Reports a fixed plugin version, 3, with the display text V1.0.3.
 */
using PosTunnel.pda;
using PosTunnel.pda.bo;

namespace GalveVo.pda
{
    public class PluginService : IPluginService
    {
        public PluginBO pluginVersion()
        {
            return new PluginBO { version = 3, text = "V1.0.3" }; 
        }
    }
}
