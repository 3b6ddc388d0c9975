/*
 * Logs a service agent in against the cloud server: the code and password are posted as the body
 * of a BaseRequest to the agent login address, and the reply's data is converted to an AgentBO.
 * Every failure comes back as null, with the reason in the out error.
 */
using System;
using EscortService.escort.cloud.bo;
using EscortService.escort.common.web.request;
using EscortService.escort.common.web.response;
using ToolsCommon.escort.util;
using EscortService.escort.constant;
using EscortService.escort.util;

namespace EscortService.escort.cloud {
    public class AgentService {
        /// <summary>
        /// Registers this type with LogUtil once, before any LogUtil call in the class runs.
        /// </summary>
        static AgentService() {
            LogUtil.init(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 服务商登陆
        /// </summary>
        /// <param name="code"></param>
        /// <param name="pwd"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static AgentBO agentLogin(string code, string pwd, out string error) {
            error = "";
            try {
                AgentBO agentBO = new AgentBO() { loginCode = code, loginPwd = pwd };
                BaseRequest request = new BaseRequest() { body = agentBO };
                string json = HttpUtil.getInstance().syncPost(OnlineUrl.AGENT_LOGIN, request, out error);
                // A transport failure has already filled error inside syncPost, so that text is
                // returned unchanged.
                if (Assert.isNotBlank(error)) {
                    return null;
                }
                BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                LogUtil.info("服务商登陆结果：" + ConvertUtil.toString(resp));
                if (resp == null) {
                    error = "服务器未返回结果";
                    return null;
                } else if (resp.code != ResponseCode.SUCCESS) {
                    error = resp.message;
                    // The server may put its reason in either message or msg; message wins when
                    // both are set.
                    if (Assert.isBlank(error)) {
                        error = resp.msg;
                    }
                    return null;
                }

                return ConvertUtil.toObject<AgentBO>(resp.data);
            } catch (Exception e) {
                error = "服务商登录异常" + e.Message;
                LogUtil.error("服务商登录异常", e);
            }
            return null;
        }
    }
}
