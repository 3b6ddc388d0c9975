/*
 * Integer codes for order actions on the kitchen display, numbered 0 to 5, from the default action
 * through whole-order rush and stop.
 */
namespace EscortService.escort.constant
{
    public class KdsOptionType
    {
        public static readonly int OPTION_DEF = 0;
        public static readonly int OPTION_WAIT = 1;
        public static readonly int OPTION_RUSH = 2;
        public static readonly int OPTION_TAG = 3;
        public static readonly int OPTION_ALL_RUSH = 4;//全单催
        public static readonly int OPTION_STOP = 5;//停菜
    }
}
