/*
 * SqlSugar entity for pda_order, one order taken on a device: serial, order and table ids, people
 * count, amount, content, status, remark, waiter and device. Create and update times are stored as
 * strings, and the snake_case column names are set through SugarColumn attributes.
 */
using SqlSugar;

namespace EscortService.escort.service.model.pda
{
    [SugarTable("pda_order")]
    public class PdaOrder
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        public string serial { set; get; }
        [SugarColumn(ColumnName = "order_id")]
        public string orderId { set; get; }
        [SugarColumn(ColumnName = "table_id")]
        public string tableId { set; get; }
        [SugarColumn(ColumnName = "people_num")]
        public int peopleNum { set; get; }
        public decimal amount { set; get; }
        public string content { set; get; }
        [SugarColumn(ColumnName = "create_time")]
        public string createTime { set; get; }
        public int status { set; get; }
        [SugarColumn(ColumnName = "update_time")]
        public string updateTime { set; get; }
        public string remark { set; get; }
        public string waiter { set; get; }
        public string device { set; get; }
    }
}
