/*
 * Payload types exchanged with the cloud server for agent login and shop module authorization, all
 * marked Serializable.
 */
using System;
using System.Collections.Generic;

namespace EscortService.escort.cloud.bo {
    /// <summary>
    /// At login only loginCode and loginPwd are set; the server's reply fills the rest, including
    /// per-module quotas in data.
    /// </summary>
    [Serializable]
    public class AgentBO {
        public int userId { get; set; }
        public string loginCode { get; set; }
        public string loginPwd { get; set; }
        public string nickName { get; set; }
        public List<ModuleBO> data { get; set; }
    }

    /// <summary>
    /// One authorized module and its count. StoreService builds these from a SysShopModule's code
    /// and num and reads them back the same way.
    /// </summary>
    [Serializable]
    public class EmpowerBO {
        /// <summary>
        /// 授权数量
        /// </summary>
        public int num { get; set; }
        /// <summary>
        /// 模块编码
        /// </summary>
        public string moduleCode { get; set; }
        /// <summary>
        /// 模块名称
        /// </summary>
        public string moduleName { get; set; }
    }

    [Serializable]
    public class ModuleBO {
        /// <summary>
        /// 模块编号
        /// </summary>
        public short moduleId { get; set; }
        /// <summary>
        /// 模块编码
        /// </summary>
        public string moduleCode { get; set; }
        /// <summary>
        /// 模块名称
        /// </summary>
        public string moduleName { get; set; }
        /// <summary>
        /// 剩余数量
        /// </summary>
        public short validNum { get; set; }
        /// <summary>
        /// 已用数量
        /// </summary>
        public short usedNum { get; set; }
    }
}
