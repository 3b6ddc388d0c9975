namespace MiteDex.pda.request {
    /**
     * @Description: 基础请求类
     */
    public class BaseRequest {

        /// <summary>
        /// 访问ID
        /// </summary>
        public string traceID { get; set; }

        /// <summary>
        /// 苍穹分配的业务口令
        /// </summary>
        public string accessToken { get; set; }
    }
}
