/*
 * Serializable existing order: waiter credentials, order and table ids, an amount, an optionType
 * string, a paid flag and OrderDetailBO lines.
 */
using System;
using System.Collections.Generic;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class OrderInfoBO
    {
        public string waiterCode { get; set; }
        public string waiterPwd { get; set; }
        public string orderId { get; set; } 
        public string tableId { get; set; } 
        public decimal amount { get; set; }

        public string optionType { get; set; } 
        public bool paid { get; set; } 
        public List<OrderDetailBO> details { get; set; }
        
    }
}
