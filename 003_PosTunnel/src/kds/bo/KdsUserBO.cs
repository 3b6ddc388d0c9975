/*
 * Serializable KDS user with code, name and pwd strings; data is an untyped object that starts as
 * null.
 */
using System;

namespace PosTunnel.kds.bo
{
    [Serializable]
    public class KdsUserBO
    {
        public string code { get; set; }
        public string name { get; set; }

        public string pwd { get; set; }

        public Object data { get; set; } = null;
    }
}
