/*
 * Serializable PDA order submission: device and serial, waiter credentials, a people count, a
 * table id, order-wide AnnotateBO notes, a description and the list of DishMenuBO lines.
 */
using System;
using System.Collections.Generic;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class DishOrderBO
    {
        public string device { get; set; } 
        public string serial { get; set; } 
       
        public string waiterCode { get; set; } 
       
        public string waiterPwd { get; set; } 

        public int peopleNum { get; set; }
        public string tableId { get; set; } 
       
        public List<AnnotateBO> totalNotes { get; set; } 
       
        public String description { get; set; } 
        
        public List<DishMenuBO> dishMenus { get; set; }
    }

}
