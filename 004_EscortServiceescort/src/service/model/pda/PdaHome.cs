/*
 * SqlSugar entity for pda_home, a settings row with display text (advert, company, phone) and
 * boolean switches. Each camelCase property with a SugarColumn attribute maps to the snake_case
 * column named there, and resetScreen is stored as an integer rather than a switch. The id is a
 * primary key but not an identity column.
 */
using SqlSugar;

namespace EscortService.escort.service.model.pda
{
    [SugarTable("pda_home")]
    public class PdaHome
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        public string advert { set; get; }
        public string company { set; get; }
        public string telphone { set; get; }
        [SugarColumn(ColumnName = "query_table")]
        public bool queryTable { set; get; }
        [SugarColumn(ColumnName = "print_order")]
        public bool printOrder { set; get; }
        [SugarColumn(ColumnName = "order_paid")]
        public bool orderPaid { set; get; }
        [SugarColumn(ColumnName = "basic_down")]
        public bool basicDown { set; get; }
        [SugarColumn(ColumnName = "cancel_menu")]
        public bool cancelMenu { set; get; }
        [SugarColumn(ColumnName = "modify_num")]
        public bool modifyNum { set; get; }
        [SugarColumn(ColumnName = "custom_menu")]
        public bool customMenu { set; get; }
        [SugarColumn(ColumnName = "reset_screen")]
        public int resetScreen { set; get; }
        [SugarColumn(ColumnName = "sync_sold")]
        public bool syncSold { set; get; }
    }
}
