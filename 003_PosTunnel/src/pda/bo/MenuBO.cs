/*
 * Serializable PDA menu item: id, quick code, name, quantity, category, a UnitBO price list,
 * custom and pack flags, a first letter, and decimal minimum and maximum dish counts.
 */
using System;
using System.Collections.Generic;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class MenuBO
    {
        public string id { get; set; }
        public string quickCode { get; set; } 
        public string name { get; set; }
        public decimal quantity { get; set; }
        public string categoryId { get; set; } 
        public List<UnitBO> unitData { get; set; }
        public bool customMenu { get; set; }
        public bool packMenu { get; set; } 
        public string firstLetter { get; set; }
        
        public decimal dishMinNum { get; set; } 
        public decimal dishMaxNum { get; set; }
    }
    
}
