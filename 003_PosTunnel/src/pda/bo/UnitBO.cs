/*
 * Serializable pair of a decimal price and a unit string.
 */
using System;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class UnitBO
    {
        public decimal price { get; set; }

        public string unit { get; set; }
    }
    
}
