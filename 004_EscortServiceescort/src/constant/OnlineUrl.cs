/*
 * Builds every cloud API address once, at class load, by appending a fixed path to one base
 * address. The base comes from the host_server setting, or from the built-in host chosen by online
 * when that setting is absent.
 */
namespace EscortService.escort.constant
{
    public class OnlineUrl
    {
        /// <summary>
        /// This field must stay above baseUrl, because static initializers run in textual order. If
        /// it were moved below, baseUrl would read the default false and pick the offline host.
        /// </summary>
        private static bool online = true;//true线上/false线下

        /// <summary>
        /// The sys_config setting host_server, when set, gives the whole address (such as
        /// http://127.0.0.1:8082/api); it is read once, the first time a cloud address is used.
        /// </summary>
        private static string baseUrl = service.system.ConfigService.queryConfig(service.system.ConfigService.SERVICE_HOST)?.context
            ?? string.Format("http://{0}:8082/api", online?"www.pos-cloud.example":"192.168.10.101");

        /// <summary>
        /// 代理登陆
        /// </summary>
        public static string AGENT_LOGIN = string.Format("{0}/account/agent-login", baseUrl);

        /// <summary>
        /// 门店授权
        /// </summary>
        public static string STORE_EMPOWER = string.Format("{0}/shop/register", baseUrl);

        /// <summary>
        /// 门店重置/shop/store-info
        /// </summary>
        public static string STORE_RESET = string.Format("{0}/shop/store-info", baseUrl);

        /// <summary>
        /// 门店心跳
        /// </summary>
        public static string STORE_BEAT = string.Format("{0}/shop/store-beat", baseUrl);

        /// <summary>
        /// 门店开单
        /// </summary>
        public static string STORE_ORDER = string.Format("{0}/order/batch-add", baseUrl);

        /// <summary>
        /// 获取下发任务（检查定时任务）
        /// </summary>
        public static string STORE_TASK = string.Format("{0}/cmd/store-task", baseUrl);

        /// <summary>
        /// 上传下发结果
        /// </summary>
        public static string STORE_TASK_RESULT = string.Format("{0}/cmd/store-task-result", baseUrl);

        /// <summary>
        /// 上传任务（导出销售单）
        /// </summary>
        public static string UPLOAD_TASK = string.Format("{0}/cmd/upload-task", baseUrl);

        /// <summary>
        /// 升级版本
        /// </summary>
        public static string SOFT_VERSION = string.Format("{0}/soft-version/check", baseUrl);
        /// <summary>
        /// Every address is the base plus a path with a leading slash, so
        /// {base}/soft-version/download. A host_server value that ends in "/" would therefore yield
        /// a doubled slash.
        /// </summary>
        public static string SOFT_DOWNLOAD = string.Format("{0}/soft-version/download", baseUrl);
    }
}
