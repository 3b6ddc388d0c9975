/*
 * Talks to the cloud server about software upgrades. checkVersion posts a software type and turns
 * a successful reply into a VersionBO. download hands that VersionBO back to the server and saves
 * the package to a local path. Callers pass the result of checkVersion into download, and both
 * methods report failure through the out error rather than by throwing.
 */
using System;
using ToolsCommon.escort.util;
using EscortService.escort.cloud.bo;
using EscortService.escort.util;
using EscortService.escort.constant;
using EscortService.escort.common.web.request;
using EscortService.escort.common.web.response;

namespace EscortService.escort.cloud {
    public class OnlineVersionService {
        private static object thisLock = new object();
        static OnlineVersionService() {
            LogUtil.init(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 检查版本
        /// </summary>
        /// <returns></returns>
        public static VersionBO checkVersion(string type, out string error) {
            error = "";
            try {
                BaseRequest request = new BaseRequest() { body = type };
                string json = HttpUtil.getInstance().syncPost(OnlineUrl.SOFT_VERSION, request, out error);
                if (Assert.isNotBlank(error)) {
                    return null;
                }
                BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                LogUtil.info("版本检查结果：" + ConvertUtil.toString(resp));
                // Only the success branch returns from inside the try. The null-reply and
                // error-code branches fall through to the final return null with error set.
                if (resp == null) {
                    error = "服务器未返回结果";
                } else if (resp.code != ResponseCode.SUCCESS) {
                    error = resp.message;
                    if (Assert.isBlank(error)) {
                        error = resp.msg;
                    }
                } else {
                    return ConvertUtil.toObject<VersionBO>(resp.data);
                }
            } catch (Exception e) {
                error = "版本检查异常";
                LogUtil.error(error, e);
            }
            return null;
        }

        /// <summary>
        /// 下载升级包
        /// </summary>
        /// <returns></returns>
        public static bool download(VersionBO bo, out string savePath, out string error) {
            error = "";
            savePath = "";
            try {
                // The local path is relative to the working directory: softType "pc" and path
                // "a.zip" give "soft-upgrade/pc/a.zip". A null bo throws here, is caught, and
                // leaves savePath empty.
                savePath = string.Format("soft-upgrade/{0}/{1}", bo.softType, bo.path);
                BaseRequest request = new BaseRequest() { body = bo };
                // The result and error come straight from syncDown.
                return HttpUtil.getInstance().syncDown(OnlineUrl.SOFT_DOWNLOAD, request, savePath, out error);
            } catch (Exception e) {
                error = "版本下载异常";
                LogUtil.error(error, e);
            }
            return false;
        }
    }
}
