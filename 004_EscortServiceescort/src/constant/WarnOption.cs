/*
 * Named warning modes, each a code paired with a display name, with lookup by code. Every call
 * builds fresh instances, so callers never share one object. valueOf scans toList in order and
 * returns the first code that matches, or null.
 */
using System;
using System.Collections.Generic;

namespace EscortService.escort.constant
{
    public class WarnOption
    {
        public string code { get; set; }
        public string name { get; set; }

        private static WarnOption build(string code, string name)
        {
            return new WarnOption()
            {
                code = code,
                name = name
            };
        }

        public static WarnOption Order()
        {
            return build("order", "按开单时间");
        }

        public static WarnOption Detail()
        {
            return build("detail", "按明细时间");
        }

        /// <summary>
        /// Because toList holds only Order, valueOf("detail") returns null, as does a null or
        /// unknown code.
        /// </summary>
        public static WarnOption valueOf(string code)
        {
            foreach (WarnOption entry in toList())
            {
                if (entry.code.Equals(code))
                {
                    return entry;
                }
            }
            return null;
        }

        public static List<WarnOption> toList()
        {
            return new List<WarnOption>
            {
                Order()
            };
        }
    }
}
