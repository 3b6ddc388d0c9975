using MiteDex.pda.request;
using MiteDex.pda.util;
using ToolsCommon.escort.util;

using PosTunnel.database.bo;

namespace MiteDex.database {
    /// <summary>
    /// 基础数据服务
    /// </summary>
    public class HostService {

        static HostService() {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// 重置POS的访问地址
        /// </summary>
        /// <returns></returns>
        public static bool resetHost(ConfigBO config, out string error) {
            error = "";
            // These are static values that every later request reads, so the change applies to all
            // callers at once.
            ConstantUrl.baseUrl = config.dataSource;
            ConstantUrl.defaultUserCode = config.userId;
            ConstantUrl.defaultUserPwd = config.userPwd;
            return true;
        }

        /// <summary>
        /// 测试网络通讯
        /// </summary>
        /// <returns></returns>
        public static bool testHost(ConfigBO config, out string error) {
            ConstantUrl.baseUrl = config.dataSource;

            BaseRequest request = new BaseRequest();
            // Posts to the bare base URL rather than to a built endpoint.
            string result = HttpUtil.getInstance().post(ConstantUrl.baseUrl, request, out error);

            LogUtil.info( "*****"+result);

            // The post's error (no answer, or a status other than 200) fails the test.
            return Assert.isBlank(error);
        }
    }
}
