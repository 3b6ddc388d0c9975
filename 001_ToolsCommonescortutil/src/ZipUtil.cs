/*
 * Extracts every entry of a zip archive into a folder using DotNetZip, decoding entry names with
 * the system default encoding. Any failure returns false with the exception message in the out
 * parameter.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Text;


namespace ToolsCommon.escort.util
{
    /// <summary>
    /// zip工具类
    /// </summary>
    public class ZipUtil
    {
        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="zipFilePath">zip（压缩的文件）文件路径</param>
        /// <param name="unZipPath">文件解压路径（如果为空默认解压到当前目录zip同名文件夹中）</param>
        /// <param name="overWrite">是否覆盖原文件</param>
        public static bool unZip(string zipFilePath, string unZipPath, bool overWrite, out string error)
        {
            error = "";
            try
            {
                ReadOptions readOptions = new ReadOptions { Encoding = Encoding.Default };
                using (ZipFile zip = ZipFile.Read(zipFilePath, readOptions))
                {

                    foreach (ZipEntry e in zip)
                    {
                        // A blank target falls back to the archive path without its extension, so
                        // C:\data\pack.zip extracts into C:\data\pack. The variable is set at the
                        // first entry, so this check only takes effect once. An empty archive
                        // extracts nothing and still returns true.
                        if (string.IsNullOrEmpty(unZipPath))
                        {
                            unZipPath = Path.ChangeExtension(zipFilePath, null);
                        }

                        if (overWrite)
                        {
                            e.Extract(unZipPath, ExtractExistingFileAction.OverwriteSilently);
                        }
                        else
                        {
                            // Existing files are left as they are, and the entry is skipped
                            // without raising an error.
                            e.Extract(unZipPath, ExtractExistingFileAction.DoNotOverwrite);
                        }
                    }
                    return true;
                }

            }
            catch (Exception e)
            {
                // Any failure, including one partway through the archive, returns false, and
                // entries already extracted stay on disk.
                error = e.Message;
                LogUtil.error("压缩包解压失败", e);
                return false;
            }
        }
    }
}
