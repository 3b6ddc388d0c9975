namespace MiteDex.pda.request {
    /**
     * @Description: 登录请求类
     */
    public class LoginRequest : BaseRequest {

        /// <summary>
        /// 设备唯一key
        /// </summary>
        public string deviceKey { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string deviceName { get; set; }

        /// <summary>
        /// 员工账号
        /// </summary>
        public string empCode { get; set; }

        /// <summary>
        /// 员工密码
        /// </summary>
        public string empPWD { get; set; }
        
        /// <summary>
        /// 设备类型： collect=pda，pc=POS机，pad=平板
        /// </summary>
        public string clientType { get; set; }

        /// <summary>
        /// 设备号
        /// </summary>
        public string deviceCode { get; set; }
        
        /// <summary>
        /// 登录类型 为admin :是后台账号密码，其余为POS收银员账号密码
        /// </summary>
        public string loginType { get; set; }
    }
}
