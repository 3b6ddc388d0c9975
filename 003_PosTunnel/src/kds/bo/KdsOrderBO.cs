/*
 * Serializable KDS order header with table data, an amount, several int status and timing fields,
 * waiter credentials, an optionType string and a list of KdsDetailBO lines.
 */
using System;
using System.Collections.Generic;

namespace PosTunnel.kds.bo
{
    [Serializable]
    public class KdsOrderBO
    {

        public string orderId { set; get; } 

        public string tableId { set; get; } 

        public string tableName { set; get; } 


        /// <summary>
        /// Unlike the int orderStatus and tableType, the table status is kept as a string.
        /// </summary>
        public string tableStatus { get; set; } 
       
        public string dishTime { set; get; } 

        public decimal amount { set; get; } 
       
        public int tableType { set; get; }

        public int orderStatus { set; get; } 
        
        public int appendMenu { set; get; } 


        /// <summary>
        /// The countdown appears in two forms: a string here and an int in countDown.
        /// </summary>
        public string countDownTime { set; get; } 
       
        public int countDown { set; get; } 
       
        public int makeTime { set; get; } 
      
        public int preWarn { set; get; } 
     
        public int tryWarn { set; get; }
     
        public string describe { set; get; }
      
        public string waiterCode { set; get; }
      
        public string waiterPwd { set; get; } 
       
        public string optionType { set; get; } 
      
        public List<KdsDetailBO> details { set; get; } 
    }
}
