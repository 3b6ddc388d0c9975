/*
 * Makes sure the Windows service for the bundled MySQL server is installed and running, or
 * stopped. When the service is missing, start unpacks the embedded MySql.zip and runs install.bat.
 * It runs start.bat when the service is not running, then reports the status it reads afterwards.
 * Stop runs stop.bat only for an installed, running service. The batch files are looked up under
 * the current working directory, where the archive is also unpacked.
 */
namespace EscortService.escort.service.config {
    using System;
    using System.Diagnostics;
    using ToolsCommon.escort.util;
    using System.ServiceProcess;
    using System.Reflection;
    using System.IO.Compression;
    using System.IO;

    public class MySqlService {
        private static Type type = MethodBase.GetCurrentMethod().DeclaringType;
        private static readonly String SERVICE_NAME = "PdaSql";

        static MySqlService() {
            LogUtil.init(type);
        }


        /// <summary>
        /// The status is read again after the scripts because ExecuteBat's own result only tells
        /// whether the process started.
        /// </summary>
        public static bool startMySqlService() {
            if (!IsServiceIsExisted(SERVICE_NAME)) {
                unZipMySql();
                ExecuteBat($@"{Directory.GetCurrentDirectory()}/MySql/install.bat");
            }
            if (!IsServiceStart(SERVICE_NAME)) {
                ExecuteBat($@"{Directory.GetCurrentDirectory()}/MySql/start.bat");
            }

            return IsServiceStart(SERVICE_NAME);
        }

        public static bool stopMySqlService() {
            if (!IsServiceIsExisted(SERVICE_NAME)) {
                // A missing service counts as already stopped.
                return true;
            }
            if (IsServiceStart(SERVICE_NAME)) {
                ExecuteBat($@"{Directory.GetCurrentDirectory()}/MySql/stop.bat");
            }
            return !IsServiceStart(SERVICE_NAME);
        }

        private static void unZipMySql() {
            // This overload prefixes the resource name with this type's namespace.
            using (ZipArchive za = new ZipArchive(Assembly.GetEntryAssembly().GetManifestResourceStream(type, "MySql.zip"), ZipArchiveMode.Read)) {

                foreach (var theEntry in za.Entries) {
                    try {
                        // Entries with a blank name are folder entries. Folders are created
                        // instead from each file's path below.
                        if (Assert.isBlank(theEntry.Name)) {
                            //空文件夹
                            continue;
                        }
                        // Archive paths are relative, so folders and files land under the current
                        // working directory. File.Create overwrites any existing file.
                        DirectoryInfo pathDir = Directory.CreateDirectory(theEntry.FullName.Replace(theEntry.Name, ""));
                        using (Stream inStream = theEntry.Open()) {
                            using (FileStream fs = File.Create(theEntry.FullName)) {
                                inStream.CopyTo(fs);
                            }
                        }
                    } catch (Exception e) {
                        // A failing entry is logged and skipped, so the remaining entries still
                        // unpack.
                        LogUtil.error("ZipFile unZip :", e);
                    }
                }
            }
        }

        private static bool ExecuteBat(string filePath) {
            try {
                Process process = new Process {
                    StartInfo = {
                        FileName = filePath,
                        CreateNoWindow = true,  // 是否在新窗口中启动该进程的值
                        Verb = "runas"  // 启动进程的动词  
                    }
                };
                process.Start();
                // Waiting lets the next status check see the script's effect. The exit code is not
                // checked.
                process.WaitForExit();
                return true;
            } catch (Exception ex) {
                LogUtil.error("Exception Occurred :", ex);
            }
            return false;
        }

        public static bool IsServiceIsExisted(String NameService) {
            ServiceController[] services = ServiceController.GetServices();
            foreach (var value in services) {
                if (value.ServiceName.ToLower() == NameService.ToLower()) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsServiceStart(string serviceName) {
            ServiceController sc = new ServiceController(serviceName);
            bool result = false;
            try {
                // Any state other than Stopped, such as a pending or paused one, counts as
                // started. If the status cannot be read, the error is logged and false is
                // returned.
                if (sc.Status.Equals(ServiceControllerStatus.Stopped)) {
                    result = false;
                } else {
                    result = true;
                }
            } catch (Exception ex) {
                LogUtil.error("check service running fail ", ex);
            }
            return result;
        }
    }
}
