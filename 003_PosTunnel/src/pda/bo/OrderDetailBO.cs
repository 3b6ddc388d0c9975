/*
 * Serializable line of an existing order: detail and menu ids, a name, quantity, price, unit,
 * mnty, describe, an AnnotateBO cookMode list, isModify and outTag flags, and an optionNum with an
 * optionRemark.
 */
using System;
using System.Collections.Generic;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class OrderDetailBO
    {
        public string detailId { get; set; } 
        public string menuId { get; set; }
        public string menuName { get; set; } 
        public decimal quantity { get; set; }
       
        public decimal price { get; set; } 
        
        public string unit { get; set; }
        public string mnty { get; set; }
        public string describe { get; set; } 
        public List<AnnotateBO> cookMode { get; set; } 
        public bool isModify { get; set; }
        public bool outTag { get; set; }
        public decimal optionNum { get; set; }
        public string optionRemark { get; set; }
        
    }
}
