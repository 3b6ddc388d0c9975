/*
 * Reads and writes whole files as text or bytes, using UTF-8 unless another encoding is given. The
 * writers create the parent directory when it is missing and replace any existing file. The reader
 * loads the full file into memory and decodes it in one step.
 */
using System.IO;
using System.Text;

namespace ToolsCommon.escort.util
{
    public class FileUtil
    {

        /// <summary>
        /// 写内容到文件中
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="content">写入的字符内容</param>
        public static void write(string path, string content)
        {
            write(path, content, Encoding.UTF8);
        }

        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="path">文件路径</param>
        public static string read(string path)
        {
            return read(path, Encoding.UTF8);
        }

        /// <summary>
        /// 写内容到文件中
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="content">写入的字符内容</param>
        /// <param name="encoding">编码格式</param>
        public static void write(string path, string content, Encoding encoding)
        {
            // FileInfo.Directory is the parent folder; creating it first lets FileMode.Create
            // succeed for a path inside a folder that does not exist yet.
            FileInfo info = new FileInfo(path);
            if (!info.Directory.Exists)
                info.Directory.Create();
            // FileMode.Create truncates an existing file, so the old content is fully replaced
            // rather than partly overwritten.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                // GetBytes emits no byte order mark, so the file holds only the encoded text.
                byte[] buffer = encoding.GetBytes(content);
                fs.Write(buffer, 0, buffer.Length);
                fs.Flush();
            }
        }

        /// <summary>
        /// 写内容到文件中
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="content">写入的字符内容</param>
        public static void write(string path, byte[] content)
        {
            FileInfo info = new FileInfo(path);
            if (!info.Directory.Exists)
                info.Directory.Create();
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
            {
                fs.Write(content, 0, content.Length);
                fs.Flush();
            }
        }


        /// <summary>
        /// 读取文件内容
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="encoding">编码格式</param>
        public static string read(string path, Encoding encoding)
        {

            // With OpenOrCreate, a missing file is created empty and the method returns an empty
            // string instead of throwing.
            using (FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read))
            {
                // The whole file is buffered at once, with the buffer sized from the stream
                // length.
                byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, bytes.Length);
                return encoding.GetString(bytes, 0, bytes.Length);
            }

        }
    }
}
