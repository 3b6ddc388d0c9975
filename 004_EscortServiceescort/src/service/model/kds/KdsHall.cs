/*
 * SqlSugar entity for kds_hall: a code and a name under an auto-increment id.
 */
using SqlSugar;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_hall")]
    public class KdsHall
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string code { set; get; }
        public string name { set; get; }
    }
}
