using System.Text;
using ToolsCommon.escort.util;

namespace EscortService.escort.util
{
    /// <summary>
    /// Pinyin initials of a dish name, for the PDA's quick search. A Chinese character's initial
    /// comes from its place in GB2312, where the level-1 characters are sorted by pinyin; letters
    /// and digits stand for themselves, anything else is left out.
    /// </summary>
    public class ChineseUtil
    {
        // GB2312 code (high byte * 256 + low byte) of the first level-1 character of each initial A..Z.
        private static readonly int[] areaCodes = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481, 55290 };

        private static Encoding gb2312 = Encoding.GetEncoding("GB2312");

        /// <summary>
        /// The quick code a dish is searched by: its pinyin initials, as createFirstLetter.
        /// </summary>
        public static string createQuickCode(string name)
        {
            return createFirstLetter(name);
        }

        /// <summary>
        /// The initial of every character: 宫保鸡丁 gives GBJD.
        /// </summary>
        public static string createFirstLetter(string name)
        {
            StringBuilder code = new StringBuilder();
            if (Assert.isBlank(name))
            {
                return "";
            }
            foreach (char ch in name)
            {
                code.Append(initial(ch));
            }
            return code.ToString();
        }

        private static string initial(char ch)
        {
            if (ch < 128)
            {
                return char.IsLetterOrDigit(ch) ? char.ToUpperInvariant(ch).ToString() : "";
            }
            byte[] bytes = gb2312.GetBytes(ch.ToString());
            if (bytes.Length < 2)
            {
                return "";
            }
            int code = bytes[0] * 256 + bytes[1];
            for (int i = 0; i < 26; i++)
            {
                if (code >= areaCodes[i] && code < areaCodes[i + 1])
                {
                    return ((char)('A' + i)).ToString();
                }
            }
            return "";
        }
    }
}
