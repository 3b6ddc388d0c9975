/*
 * Sends a periodic heartbeat for this shop to the cloud server on a background thread; the reply
 * is only logged and changes no local state.
 */
using System;
using EscortService.escort.cloud.bo;
using EscortService.escort.common.thread;
using EscortService.escort.common.web.request;
using EscortService.escort.common.web.response;
using EscortService.escort.constant;
using EscortService.escort.util;
using ToolsCommon.escort.util;

namespace EscortService.escort.cloud.events {
    public class StationEventService {
        private static object thisLock = new object();
        private static bool checkRunning = false;

        static StationEventService() {
            LogUtil.init(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// The lock keeps runs one at a time, and checkRunning makes an overlapping trigger return
        /// without waiting. The trigger argument itself is unused.
        /// </summary>
        public static void execute(string trigger) {
            ThreadFactory.addThread((obj) => {
                if (checkRunning) {
                    LogUtil.info("任务执行中...");
                    return;
                }
                lock (thisLock) {
                    checkRunning = true;
                    executeTask();
                    checkRunning = false;
                }
            });
        }

        private static void executeTask() {
            string error = "";
            try {
                BaseRequest request = new BaseRequest();
                string json = HttpUtil.getInstance().syncPost(OnlineUrl.STORE_BEAT, request, out error);
                // A failed post is logged and dropped; the next trigger simply tries again.
                if (Assert.isNotBlank(error)) {
                    LogUtil.info(error);
                    return;
                }
                // The reply is parsed only so that it can be logged.
                BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                LogUtil.info("门店心跳结果：" + ConvertUtil.toString(resp));
            } catch (Exception e) {
                LogUtil.error("门店心跳异常", e);
            }
        }
    }
}
