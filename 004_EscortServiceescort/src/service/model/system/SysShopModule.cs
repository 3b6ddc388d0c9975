/*
 * SqlSugar entity for sys_shop_module: a module code, name and number tied to a shop id.
 */
using SqlSugar;

namespace EscortService.escort.service.model.system
{
    [SugarTable("sys_shop_module")]
    public class SysShopModule
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        [SugarColumn(ColumnName = "shop_id")]
        public int shopId { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public int num { set; get; }
    }
}
