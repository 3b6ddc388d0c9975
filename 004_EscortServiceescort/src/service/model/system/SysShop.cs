/*
 * SqlSugar entity for sys_shop, which keeps the shop's owner user id, machine serial, contact
 * details, creation time as a string, version and power code. moduleData and regValid are marked
 * IsIgnore, so they are never read from or written to the table and must be filled in by code.
 */
using SqlSugar;
using System.Collections.Generic;

namespace EscortService.escort.service.model.system
{
    [SugarTable("sys_shop")]
    public class SysShop
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        [SugarColumn(ColumnName = "user_id")]
        public int userId { set; get; }
        [SugarColumn(ColumnName = "mac_serial")]
        public string macSerial { set; get; }
        public string name { set; get; }
        public string contact { set; get; }
        public string telphone { set; get; }
        public string address { set; get; }
        [SugarColumn(ColumnName = "create_time")]
        public string createTime { set; get; }
        public string version { set; get; }
        [SugarColumn(ColumnName = "power_code")]
        public string powerCode { set; get; }
        [SugarColumn(IsIgnore = true)]
        public List<SysShopModule> moduleData { set; get; }
        [SugarColumn(IsIgnore = true)]
        public bool regValid { set; get; }
    }
}
