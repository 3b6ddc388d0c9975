/*
 * Reports this plugin's fixed version to the host: number 3 with display text V1.0.3.
 */
using PosTunnel.pda;
using PosTunnel.pda.bo;

namespace MiteDex.pda
{
    public class PluginService : IPluginService
    {
        public PluginBO pluginVersion()
        {
            return new PluginBO()
            {
                version = 3,text="V1.0.3",
            };
        }
    }
}
