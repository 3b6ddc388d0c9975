/*
 * Software version record returned by the version check and sent back unchanged to request the
 * package download.
 */
namespace EscortService.escort.cloud.bo {
    /// <summary>
    /// download combines softType and path into the local save location
    /// soft-upgrade/{softType}/{path}, so both must be set before it is called.
    /// </summary>
    public class VersionBO {
        /// <summary>
        /// 类型 1-pda 2-pc
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// 软件类型
        /// </summary>
        public string softType { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 版本文字
        /// </summary>
        public string versionText { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string path { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
    }
}
