/*
 * Serializable pair of a decimal price and a unit string.
 */
using System;

namespace PosTunnel.kds.bo
{
    [Serializable]
    public class KdsUnitBO
    {
        public decimal price { get; set; }

        public string unit { get; set; }
    }
}
