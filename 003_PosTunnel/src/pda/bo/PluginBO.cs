/*
 * Serializable version record that uses public fields; version starts at 0 and text starts as
 * null.
 */
using System;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class PluginBO
    {
        public int version = 0;
        public string text;
    }
}
