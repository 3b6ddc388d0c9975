/*
 * Serializable line item of a KDS order, tied to its order by orderId. It carries menu and
 * category ids and names, a decimal quantity and price, a unit, mnty, text notes, an int status,
 * an outTag flag and a dishTime string.
 */
using System;

namespace PosTunnel.kds.bo
{
    [Serializable]
    public class KdsDetailBO
    {
        public string orderId{ get; set; } 

        public string detailId { get; set; } 
      
        public string menuId { get; set; }

        public string menuName { get; set; }
        public string categoryId { get; set; }
        
        public string categoryName { get; set; }

        public decimal quantity { get; set; }
      
        public decimal price { get; set; }

        public string unit { get; set; }
        public string mnty { get; set; } 
       
        public string describe { get; set; }
       
        public string remark { get; set; } 
        
        public int status { get; set; } 

        public bool outTag { get; set; }
       
        public string dishTime { get; set; }
    }    
}
