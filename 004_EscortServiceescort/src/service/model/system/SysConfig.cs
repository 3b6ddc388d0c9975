/*
 * SqlSugar entity for sys_config; context holds the text that buildOrderConfig converts into a
 * KdsConfig.
 */
using SqlSugar;

namespace EscortService.escort.service.model.system
{
    [SugarTable("sys_config")]
    public class SysConfig
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public string context { set; get; }
        public string remark { set; get; }
        public bool enable { set; get; }
    }
}
