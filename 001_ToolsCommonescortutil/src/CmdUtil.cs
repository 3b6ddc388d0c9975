/*
 * Launches external programs or batch files through System.Diagnostics.Process. Failure comes back
 * as a false result plus a message in the out parameter, and the exception is logged through
 * LogUtil. The startExe overloads all end in the four-argument form, passing null for a missing
 * path or argument string. executeBat blocks until the launched process exits, while startExe
 * returns as soon as the process has started.
 */
using System;
using System.Diagnostics;

namespace ToolsCommon.escort.util
{
    public class CmdUtil
    {

        /// <summary>
        /// 执行批处理文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool executeBat(string filePath, out string error)
        {
            error = "";
            try
            {
                // Disposing the Process object only releases its handle; the started program is
                // not stopped by it.
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = filePath;
                    process.StartInfo.CreateNoWindow = true;//是否在新窗口中启动进程
                    process.StartInfo.Verb = "runas";
                    process.Start();
                    process.WaitForExit();
                    // True means the process ran until it exited; its exit code is not checked.
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure to start, such as a missing file, ends here and the method returns
                // false.
                error = "批处理执行失败：" + e.Message;
                LogUtil.error("Exception Occurred :", e);
            }
            return false;
        }

        /// <summary>
        /// 启动程序
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool startExe(string fileName, out string error)
        {
            return startExe(null, fileName, out error);
        }
        /// <summary>
        /// 启动程序
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool startExeArgs(string fileName, string args, out string error)
        {
            return startExe(null, fileName, args, out error);
        }

        /// <summary>
        /// 启动程序
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool startExe(string path, string fileName, out string error)
        {
            return startExe(path, fileName, null, out error);
        }
        /// <summary>
        /// 启动程序
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="args"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool startExe(string path, string fileName, string args, out string error)
        {
            error = "";
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo.FileName = fileName;
                    // A null or empty path leaves the working directory at the process default,
                    // and blank args leave the argument string unset.
                    if (Assert.isNotBlank(path))
                    {
                        process.StartInfo.WorkingDirectory = path;
                    }
                    if (Assert.isNotBlank(args))
                    {
                        process.StartInfo.Arguments = args;
                    }
                    process.StartInfo.CreateNoWindow = true;//是否在新窗口中启动进程
                    process.StartInfo.Verb = "runas";
                    process.Start();
                    // Returns without waiting, so success only means that Start did not throw.
                    return true;
                }
            }
            catch (Exception e)
            {
                // Uses the same message prefix as executeBat, so callers cannot tell the two
                // failures apart by their text.
                error = "批处理执行失败：" + e.Message;
                LogUtil.error("Exception Occurred :", e);
            }
            return false;
        }
    }
}
