/*
 * Serializable category record with a string id and name.
 */
using System;

namespace PosTunnel.kds.bo
{
    [Serializable]
    public class KdsCategoryBO
    {
        public string id { get; set; }

        public string name { get; set; }
    }
}
