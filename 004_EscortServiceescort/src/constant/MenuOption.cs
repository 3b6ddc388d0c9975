/*
 * String keys for the menu actions: cancel, tag, modify and two rush variants that differ only by
 * their trailing 0 or 1.
 */
namespace EscortService.escort.constant
{
    public class MenuOption
    {
        public static readonly string OPTION_CANCEL = "option-cancel";
        public static readonly string OPTION_TAG = "option-tag";
        public static readonly string OPTION_RUSH1 = "option-rush1";
        public static readonly string OPTION_RUSH0 = "option-rush0";
        public static readonly string OPTION_MODIFY = "option-modify";
    }
}
