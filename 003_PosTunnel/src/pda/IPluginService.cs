/*
 * Declares a single call that returns a PluginBO version record.
 */
using PosTunnel.pda.bo;

namespace PosTunnel.pda
{
     public interface IPluginService
    {
        PluginBO pluginVersion();
    }
}
