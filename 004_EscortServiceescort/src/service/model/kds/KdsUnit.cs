/*
 * SqlSugar entity for kds_unit: a named unit of a goods code with nullable normal and VIP prices.
 */
using SqlSugar;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_unit")]
    public class KdsUnit
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string goodsCode { set; get; }
        public string name { set; get; }
        public decimal? price { set; get; }
        public decimal? vipPrice { set; get; }
    }
}
