/*
 * Serializable KDS menu item with an id, name, decimal quantity and categoryId, plus a list of
 * KdsUnitBO price and unit pairs.
 */
using System;
using System.Collections.Generic;

namespace PosTunnel.kds.bo
{
    [Serializable]
    public class KdsMenuBO
    {
        public string id { get; set; }

        public string name { get; set; }

        public decimal quantity { get; set; }

        public string categoryId { get; set; }
        public List<KdsUnitBO> unitData { get; set; }
    }
    
}
