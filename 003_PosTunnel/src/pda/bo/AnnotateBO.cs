/*
 * Serializable annotation with an id, a name, an annotateTypeId, a type string and a decimal
 * value.
 */
using System;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class AnnotateBO
    {

        public string id { get; set; }
       
        public string name { get; set; } 
       
        public string annotateTypeId { get; set; } 

        public string type { get; set; } 
           
        public decimal value { get; set; }
    }
}
