/*
 * Serializable KDS table record: id, hallId, type, code, name and status as strings, plus an int
 * capacity.
 */
using System;

namespace PosTunnel.kds.bo
{
    [Serializable]
    public class KdsTableBO
    {

        public string id { get; set; }
        public string hallId { get; set; }
        public string type { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string status { get; set; }

        public int capacity { get; set; }
    }
}
