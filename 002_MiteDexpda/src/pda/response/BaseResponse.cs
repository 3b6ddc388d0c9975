namespace MiteDex.pda.response {
    /**
     * @Description: 响应基础类
     */
    public class BaseResponse<T> {

        /**
         * @Description: 响应码
         */
        public string code { get; set; }

        /**
         * @Description: 响应消息
         */
        public string msg { get; set; }


        /// <summary>
        /// 操作结果
        /// </summary>
        public bool success { get; set; }

        /// <summary>
        /// 数据层
        /// </summary>
        public T data { get; set; }
    }
}
