/*
 * One dish line of a PDA order: serial and menu ids, a name, a decimal quantity, price and
 * vipPrice, a unit, two AnnotateBO note lists, a free-text note and a checkResult string.
 */
using System.Collections.Generic;

namespace PosTunnel.pda.bo
{
    public class DishMenuBO
    {
      
        public string serialId { get; set; } 

        public string menuId { get; set; } 

        public string menuName { get; set; } 

        public decimal quantity { get; set; } 
        
        public decimal price { get; set; } 

        public decimal vipPrice { get; set; } 

        public string unit { get; set; } 
       
        public List<AnnotateBO> menuNotes { get; set; } 
      
        public List<AnnotateBO> cateNotes { get; set; }
       
        public string customNote { get; set; } 

        
        public string checkResult { get; set; } 
    }
}
