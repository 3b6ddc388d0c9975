/*
 * Logs employees in against the HTTP backend and keeps the returned access token in
 * ConstantUrl.accessToken. httpLogin makes the request, and login stores its result on the given
 * user. httpDefaultLogin runs before each FoodHttpService cache check and logs in with the
 * configured default credentials only while no token is held.
 */
using System;
using System.Collections.Generic;
using MiteDex.pda.request;
using MiteDex.pda.response;
using MiteDex.pda.response.login;
using MiteDex.pda.util;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;

namespace MiteDex.pda.service
{
    public class PeopleService
    {
        static PeopleService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static List<UserBO> query(out string error)
        {
            error = "插件暂不支持";
            return new List<UserBO>();
        }

        /// <summary>
        /// Changes and returns the same user object. Its data is null when login fails, with the
        /// reason in error.
        /// </summary>
        public static UserBO login(UserBO user, out string error)
        {
            user.data = httpLogin(user.code, user.pwd, out error);
            return user;
        }


        public static void httpDefaultLogin(out string error)
        {
            error = "";
            // Returns at once when a token is already held, so default logins stop after the first
            // success.
            if (Assert.isNotBlank(ConstantUrl.accessToken))
            {
                return;
            }

            if (Assert.isBlanks(ConstantUrl.defaultUserCode, ConstantUrl.defaultUserPwd))
            {
                error = "默认账号不存在";
                return;
            }
           
            httpLogin(ConstantUrl.defaultUserCode, ConstantUrl.defaultUserPwd, out error);
        }

        public static LoginData httpLogin(string code, string pwd, out string error)
        {
            error = "";
            try
            {
                // The device code and client fields are fixed; the device key and name come from
                // the local machine.
                LoginRequest request = new LoginRequest
                {
                    empPWD = pwd,
                    empCode = code,
                    deviceCode = "00",
                    clientType = "PC_Web",
                    loginType = "ACCOUNT",
                    deviceKey = LocalUtil.getMacId(),
                    deviceName = LocalUtil.getComputerName()
                };

                string cnt = HttpUtil.getInstance()
                    .post(ConstantUrl.buildUrl(ConstantUrl.LOGIN), request, out error);
                if (Assert.isBlank(error))
                {
                    BaseResponse<LoginData> response = ConvertUtil.toObject<BaseResponse<LoginData>>(cnt);
                    if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                    {
                        // The token is stored in a static field, which makes later
                        // httpDefaultLogin calls return early.
                        ConstantUrl.accessToken = response.data.accessToken;
                        return response.data;
                    }

                    error = response.msg;
                }
            }
            catch (Exception e)
            {
                error = "登录失败";
                LogUtil.error(error, e);
            }

            // Null signals failure. error then holds the server message, the transport error, or
            // the generic failure text.
            return null;
        }
    }
}
