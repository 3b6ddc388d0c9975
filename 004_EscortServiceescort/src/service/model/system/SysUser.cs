/*
 * SqlSugar entity for sys_user, holding the login code, name, password, phone and enable flag;
 * last login, creator and creation time are strings mapped to snake_case columns.
 */
using SqlSugar;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.model.system
{
    [SugarTable("sys_user")]
    public class SysUser
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public string password { set; get; }
        public string phone { set; get; }
        [SugarColumn(ColumnName = "last_login")]
        public string lastLogin { set; get; }
        [SugarColumn(ColumnName = "create_man")]
        public string createMan { set; get; }
        [SugarColumn(ColumnName = "create_time")]
        public string createTime { set; get; }
        public string remark { set; get; }
        public bool enable { set; get; }
    }
}
