/*
 * Serializable annotation type with a string id and name.
 */
using System;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class AnnotateTypeBO
    {

        public string id { get; set; }
       
        public string name { get; set; }

       
    }
}
