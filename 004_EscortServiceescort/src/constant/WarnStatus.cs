/*
 * Integer warning states from 0 to 6, with DONE as the last.
 */
namespace EscortService.escort.constant
{
    public class WarnStatus
    {
        public static readonly int DEFAULT_ = 0;
        public static readonly int CHAO = 1;
        public static readonly int CUI = 2;
        public static readonly int DENG = 3;
        public static readonly int QI = 4;
        public static readonly int STOP = 5;
        public static readonly int DONE = 6;//上菜回调告知
    }
}
