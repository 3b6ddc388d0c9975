/*
 * SqlSugar entity for the kds_goods table: a goods row keyed by an auto-increment id, with a
 * category code, nullable decimal quantities and bounds, and nullable sbyte columns.
 */
using SqlSugar;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_goods")]
    public class KdsGoods
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string cateCode { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public decimal? quantity { set; get; }
        public decimal? leastNum { set; get; }
        public decimal? mostNum { set; get; }
        public sbyte? weigh { set; get; }
        public sbyte? custom { set; get; }
        public sbyte? pack { set; get; }
        public sbyte? enable { set; get; }
    }
}
