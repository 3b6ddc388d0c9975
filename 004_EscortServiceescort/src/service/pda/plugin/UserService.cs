/*
 * A lazily created singleton that forwards user loading and login to the IUserService
 * implementation it gets from createInstance under the key "UserService". Because getInstance
 * resolves that implementation on every call and stores it in a static field, call getInstance
 * before using either method. On a resolution error, the error is logged and the field keeps its
 * previous value.
 */
using PosTunnel.pda;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;
using System;
using System.Collections.Generic;

namespace EscortService.escort.service.pda.plugin
{
    public class UserService : PluginBaseService
    {
        private static UserService INSTANCE;

        private static IUserService userService;

        static UserService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static UserService getInstance()
        {
            if (Assert.isNull(INSTANCE))
            {
                INSTANCE = new UserService();
            }
            string error = "";
            object serv = createInstance("UserService", out error);
            if (Assert.isNotBlank(error))
            {
                LogUtil.error(error);
            } else
            {
                userService = serv as IUserService;
            }
            return INSTANCE;
        }

        /// <summary>
        /// On success the plugin sets the error through its own out parameter. When no
        /// implementation is set, the result is null with "实例化对象为空", and when the call throws, it
        /// is null with "调用接口异常" after logging.
        /// </summary>
        public List<UserBO> loadUser(out string error)
        {
            error = "";
            try {
                if (Assert.isNotNull(userService))
                {
                    return userService.loadUser(out error);
                }
                error = "实例化对象为空";
            }
            catch (Exception exc) {
                error = "调用接口异常";
                LogUtil.error(error, exc);
            }
            return null;
        }

        /// <summary>
        /// Follows the same rules as loadUser: the plugin's own error is passed through, and null
        /// is returned when no implementation is set or the call throws.
        /// </summary>
        public UserBO login(UserBO user, out string error)
        {
            error = "";
            try
            {
                if (Assert.isNotNull(userService))
                {
                    return userService.login(user, out error);
                }
                error = "实例化对象为空";
            }
            catch (Exception exc)
            {
                error = "调用接口异常";
                LogUtil.error(error, exc);
            }
            return null;
        }
    }
}
