/*
 * One remote task pulled from the server. CmdEventService switches on type, reads command, and
 * sends the object back with result filled in.
 */
namespace EscortService.escort.cloud.bo {
    public class ShopCmdBO {
        /// <summary>
        /// 任务编号
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 任务类型
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// 任务指令
        /// </summary>
        public string command { get; set; }
        /// <summary>
        /// 回执
        /// </summary>
        public string result { get; set; }
    }
}
