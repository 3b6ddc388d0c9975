using System.Collections.Generic;

namespace EscortService.escort.constant
{
    /// <summary>
    /// The kinds of software the cloud holds versions of: this server, the order pad and the TV
    /// screen.
    /// </summary>
    public class SoftType
    {
        public string code { get; set; }
        public string name { get; set; }

        private static SoftType build(string code, string name)
        {
            return new SoftType()
            {
                code = code,
                name = name
            };
        }

        public static SoftType SERVER()
        {
            return build("server", "服务端");
        }

        public static SoftType PDA()
        {
            return build("pda", "点菜宝");
        }

        public static SoftType TV()
        {
            return build("tv", "电视屏");
        }

        public static SoftType valueOf(string code)
        {
            foreach (SoftType entry in toList())
            {
                if (entry.code.Equals(code))
                {
                    return entry;
                }
            }
            return null;
        }

        public static List<SoftType> toList()
        {
            return new List<SoftType>
            {
                SERVER(),
                PDA(),
                TV()
            };
        }

        /// <summary>
        /// The kinds this server keeps packages of for its devices; its own update is LocalForm's.
        /// </summary>
        public static List<SoftType> upgradeList()
        {
            return new List<SoftType>
            {
                PDA(),
                TV()
            };
        }
    }
}
