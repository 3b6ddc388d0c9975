/*
 * Pulls one remote command from the cloud server and carries it out on a background thread.
 * execute queues the work, loadTask fetches the command, and executeTask dispatches on its type.
 * The outcome is reported back as the command's result, except for log uploads, which send the
 * zipped log folder instead. The lock runs one pass at a time, and checkRunning makes a trigger
 * that arrives during a run give up at once instead of waiting behind it.
 */
using System;
using EscortService.escort.cloud.bo;
using EscortService.escort.common.thread;
using EscortService.escort.common.web.request;
using EscortService.escort.common.web.response;
using EscortService.escort.constant;
using EscortService.escort.service.system;
using EscortService.escort.util;
using Ionic.Zip;
using ToolsCommon.escort.util;

namespace EscortService.escort.cloud.events {
    public class CmdEventService {
        private static object thisLock = new object();
        private static bool checkRunning = false;

        static CmdEventService() {
            LogUtil.init(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// The trigger argument is not used; every call does the same work.
        /// </summary>
        public static void execute(string trigger) {
            ThreadFactory.addThread((obj) => {
                if (checkRunning) {
                    LogUtil.info("任务执行中...");
                    return;
                }
                lock (thisLock) {
                    checkRunning = true;
                    loadTask();
                    checkRunning = false;
                }
            });
        }

        /// <summary>
        /// 加载门店任务
        /// </summary>
        private static void loadTask() {
            string error = "";
            try {
                BaseRequest request = new BaseRequest();
                string json = HttpUtil.getInstance().syncPost(OnlineUrl.STORE_TASK, request, out error);
                if (Assert.isNotBlank(error)) {
                    LogUtil.info(error);
                    return;
                }
                BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                LogUtil.info("拉取门店任务：" + ConvertUtil.toString(resp));
                if (resp == null) {
                    error = "服务器未返回结果";
                } else if (resp.code != ResponseCode.SUCCESS) {
                    error = resp.message;
                    if (Assert.isBlank(error)) {
                        error = resp.msg;
                    }
                } else if (Assert.isNotNull(resp.data)) {
                    // At most one command is handled per run, because data is converted to a
                    // single ShopCmdBO.
                    executeTask(ConvertUtil.toObject<ShopCmdBO>(resp.data), out error);
                }
            } catch (Exception e) {
                LogUtil.error("拉取门店任务异常", e);
            } finally {
                // Logs any failure reason, including one set inside executeTask through the shared
                // error variable.
                if (Assert.isNotBlank(error)) {
                    LogUtil.info("指令执行失败：" + error);
                }
            }
        }

        private static void executeTask(ShopCmdBO cmdBO, out string error) {
            error = "";
            if (Assert.nonNull(cmdBO)) {
                string result = "";
                // A null type throws here. This method has no handler, so the exception reaches
                // loadTask's catch and is only logged.
                if (cmdBO.type.Equals("upgrade_soft")) {

                } else if (cmdBO.type.Equals("upload_log")) {
                    string folder = "log";
                    // The archive is written to the working directory under a name built from the
                    // current time, and it is deleted after the upload.
                    string fileName = string.Format("{0}.zip", DateUtil.getNowDateShortTime());
                    createZip(folder, fileName, out error);
                    if (Assert.isNotBlank(error)) {
                        result = error;
                    } else {
                        var files = new System.Collections.Generic.Dictionary<string, object>();
                        files.Add("cmdId", cmdBO.id);
                        string fileResult = HttpUtil.getInstance().upload(OnlineUrl.UPLOAD_TASK, files, fileName);
                        LogUtil.info("文件上传结果：" + fileResult);
                        // Returning here skips the result post below; the upload itself carries
                        // the command id.
                        System.IO.File.Delete(fileName);
                        return;
                    }
                } else if (cmdBO.type.Equals("exec_sql")) {
                    if (Assert.isNotBlank(cmdBO.command)) {
                        // The command text runs through CustomSqlService.customSqlList, and its
                        // serialized result becomes the receipt.
                        result = ConvertUtil.toString(CustomSqlService.customSqlList(cmdBO.command));
                    } else {
                        result = "SQL语句不能为空";
                    }
                } else {
                    result = "无效指令";
                }
                BaseRequest request = new BaseRequest();
                // Every path except a successful log upload ends here, posting the command back
                // with result set, which may be an error text.
                cmdBO.result = result;
                request.body = cmdBO;
                string json = HttpUtil.getInstance().syncPost(OnlineUrl.STORE_TASK_RESULT, request, out error);
                if (Assert.isNotBlank(error)) {
                    LogUtil.info(error);
                    return;
                }
                BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                LogUtil.info("任务处理结果：" + ConvertUtil.toString(resp));
            }
        }

        private static void createZip(string folder, string fileName, out string error) {
            error = "";
            try {
                System.IO.DirectoryInfo srcDirInfo = new System.IO.DirectoryInfo(folder);
                // Only files directly inside the folder are listed, because no search option asks
                // for subfolders.
                string[] filenames = System.IO.Directory.GetFiles(srcDirInfo.FullName, "*");
                using (ZipFile zip = new ZipFile(fileName, System.Text.Encoding.UTF8)) {
                    foreach (string filename in filenames) {
                        // Each entry is given the path left after removing the folder and the file
                        // name: C:\app\log\a.txt under C:\app\log is added with the directory part
                        // "\".
                        var simpleName = filename.Substring((filename.LastIndexOf("\\", System.StringComparison.Ordinal) + 1));
                        zip.AddFile(filename, filename.Replace(srcDirInfo.FullName, "")
                            .Replace(simpleName, ""));
                    }
                    zip.Save();
                }
            } catch (Exception ex) {
                // A missing log folder or any write failure ends up here, so executeTask reports
                // this text as the result instead of uploading.
                error = "文件压缩异常";
                LogUtil.error("文件压缩异常：", ex);
            }
        }
    }
}
