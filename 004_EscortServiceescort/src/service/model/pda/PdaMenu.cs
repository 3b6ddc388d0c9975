/*
 * SqlSugar entity for pda_menu that maps a menu id to decimal minimum and maximum dish quantities
 * through snake_case columns.
 */
using SqlSugar;

namespace EscortService.escort.service.model.pda
{
    [SugarTable("pda_menu")]
    public class PdaMenu
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        [SugarColumn(ColumnName = "menu_id")]
        public string menuId { set; get; }
        [SugarColumn(ColumnName = "dish_min_num")]
        public decimal dishMinNum { set; get; }
        [SugarColumn(ColumnName = "dish_max_num")]
        public decimal dishMaxNum { set; get; }
    }
}
