/*
 * Serializable category with an id, a name and an annotateTypeId string.
 */
using System;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class CategoryBO
    {
        public string id { get; set; }
       
        public string name { get; set; } 

        public string annotateTypeId { get; set; } 
        
    }
}
