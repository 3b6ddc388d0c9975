/*
 * SqlSugar entity for kds_table, linking a table code and name to a hall code and an order code,
 * with a nullable sbyte enable value.
 */
using SqlSugar;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_table")]
    public class KdsTable
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string hallCode { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public string orderCode { set; get; }
        public sbyte? enable { set; get; }
    }

}
