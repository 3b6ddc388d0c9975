/*
 * Computes MD5 digests of strings and renders them as uppercase hexadecimal text.
 */
using System.Security.Cryptography;
using System.Text;

namespace ToolsCommon.escort.util
{
    public class MD5Util
    {
        /// <summary>
        /// md5加密
        /// </summary>
        /// <param name="password">输入需要加密的字符串</param>
        /// <returns></returns>
        public static string md5(string password)
        {
            string pwd = password;

            //实例化一个md5对像
            MD5 md5 = MD5.Create();
            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(pwd));

            string tokenKey = "";

            // Each of the 16 digest bytes is appended in order as uppercase hex.
            for (int i = 0; i < s.Length; i++)
            {


                // 将得到的字符串使用十六进制类型格式，使用大写（X）格式后的字符是大写字符 
                tokenKey = tokenKey + s[i].ToString("X");

            }
            return tokenKey;
        }
        /// <summary>
        /// Takes the middle eight digest bytes (offsets 4 to 11) and joins them as 16 uppercase hex
        /// characters. The input is encoded with Encoding.Default rather than UTF-8 as in md5, so
        /// non-ASCII text can hash differently between the two methods.
        /// </summary>
        public static string md5_16(string str)
        {
            //创建 MD5 类的默认实例：MD5CryptoServiceProvider
            MD5 md5 = new MD5CryptoServiceProvider();
            //开始计算
            byte[] t = md5.ComputeHash(Encoding.Default.GetBytes(str));
            //返回加密字符串
            //截取了MD5的一个子串
            return System.BitConverter.ToString(t, 4, 8).Replace("-", "");

        }
    }
}
