/*
 * Defines read-only string keys for order actions, some for a single item and some for the whole
 * order.
 */
using System;
using System.Collections.Generic;

namespace PosTunnel.constant
{
    public class PdaOption
    {
        public static readonly String OPTION_CANCEL = "option-cancel";

        public static readonly String OPTION_TAG = "option-tag";

        public static readonly String OPTION_RUSH1 = "option-rush1";

        public static readonly String OPTION_RUSH0 = "option-rush0";
        
        public static readonly String OPTION_MODIFY = "option-modify";
        
        public static readonly String OPTION_ALL_TAG = "option-all-tag";

        public static readonly String OPTION_ALL_RUSH1 = "option-all-rush1";

        public static readonly String OPTION_ALL_RUSH0 = "option-all-rush0";

        public static readonly String OPTION_ALL_STOP = "option-stop";

        /// <summary>
        /// Groups only the three whole-order tag and rush keys, so the stop key is not in it.
        /// readonly fixes only the reference, so any caller can still add or remove entries.
        /// </summary>
        public static readonly List<String> OPTION_ALL = new List<string> { OPTION_ALL_TAG, OPTION_ALL_RUSH0, OPTION_ALL_RUSH1 };

    }
}
