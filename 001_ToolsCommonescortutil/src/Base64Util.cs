using System;
using System.IO;
using System.Text;


namespace ToolsCommon.escort.util
{
    public class Base64Util
    {
        /// <summary>
        /// 将字符串进行Base64编码
        /// </summary>
        /// <param name="source">待编码的字符串</param>
        /// <returns>编码后的字符串</returns>
        public static string Base64Encode(string source)
        {
            return Base64Encode(Encoding.UTF8, source);

        }

        /// <summary>
        /// 将字符串进行Base64编码
        /// </summary>
        /// <param name="encodeType">要使用的字符编码PageCode</param>
        /// <param name="source">待编码的字符串</param>
        /// <returns>编码后的字符串</returns>
        public static string Base64Encode(Encoding encodeType, string source)
        {
            string encode = string.Empty;
            // GetBytes runs outside the try, so a null source throws instead of falling back.
            byte[] bytes = encodeType.GetBytes(source);
            try
            {
                encode = Convert.ToBase64String(bytes);
            }
            catch
            {
                // If the conversion fails, the source text is returned as it is.
                encode = source;
            }
            return encode;

        }

        /// <summary>
        /// 将Base64编码进行解码到原来的字符串
        /// </summary>
        /// <param name="result">待解码的字符串</param>
        /// <returns>解码后的字符串</returns>
        public static string Base64Decode(string result)
        {
            return Base64Decode(Encoding.UTF8, result);
        }

        /// <summary>
        /// 将Base64编码进行解码到原来的字符串
        /// </summary>
        /// <param name="encodeType">要使用的字符编码PageCode</param>
        /// <param name="result">待解码的字符串</param>
        /// <returns>解码后的字符串</returns>
        public static string Base64Decode(Encoding encodeType, string result)
        {
            string decode = string.Empty;
            // FromBase64String runs outside the try, so malformed input throws FormatException.
            // Only a failing GetString falls back to returning the input.
            byte[] bytes = Convert.FromBase64String(result);
            try
            {
                decode = encodeType.GetString(bytes);
            }
            catch
            {
                decode = result;
            }
            return decode;
        }


        /// <summary>
        /// 将指定文件编码为Base64
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string fileEncode(string filePath)
        {
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                // The whole file is held in memory, in a buffer sized to its length at open.
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                return Convert.ToBase64String(buffer);
            }
        }

        /// <summary>
        /// 将指定的Base64解码为文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="content"></param>
        public static void fileDecode(string filePath, string content)
        {
            // Missing parent folders are created first, and FileMode.Create then truncates any
            // existing file.
            FileInfo info = new FileInfo(filePath);
            if (!info.Directory.Exists)
                info.Directory.Create();
            // Decoding happens before the file is opened, so invalid Base64 throws and leaves an
            // existing file as it was.
            byte[] buffer = System.Convert.FromBase64String(content);
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
            {
                fs.Write(buffer, 0, buffer.Length);
                fs.Flush();
            }
        }
    }
}
