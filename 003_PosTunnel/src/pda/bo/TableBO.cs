/*
 * Serializable PDA table: ids, code, name, status, capacity, a lock flag and lock holder, an int
 * autoMode and an autoPlan string.
 */
using System;

namespace PosTunnel.pda.bo
{
    [Serializable]
    public class TableBO
    {
        public string id { get; set; } 

        public string hallId { get; set; }
        public string code{ get; set; } 
        public string name { get; set; }

        public string status { get; set; }

        public int capacity { get; set; }

        public bool lockTable { get; set; }
        public string lockMan { get; set; } 

        public int autoMode { get; set; }

        public string autoPlan { get; set; }
        
    }
}
