/*
 * SqlSugar entity for kds_order, keyed by an auto-increment id, which carries the order and POS
 * identifiers, table code and name, nullable amounts and status, a take-out flag, and create and
 * update time and user.
 */
using SqlSugar;
using System;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_order")]
    public class KdsOrder
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string orderId { set; get; }
        public string posOrderId { set; get; }
        public string posOrderCode { set; get; }
        public string tableCode { set; get; }
        public string tableName { set; get; }
        public decimal? amount { set; get; }
        public decimal? payAmount { set; get; }
        public int? status { set; get; }
        public bool? takeOut { set; get; }
        public DateTime? createtime { set; get; }
        public string createMan { set; get; }
        public DateTime? updatetime { set; get; }
        public string updateMan { set; get; }
    }

}
