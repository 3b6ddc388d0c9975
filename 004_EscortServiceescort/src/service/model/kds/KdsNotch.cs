/*
 * SqlSugar entity for kds_notch, holding a name, an optional auto-remind value, a devices string
 * and an enable flag.
 */
using SqlSugar;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_notch")]
    public class KdsNotch
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string name { set; get; }
        public int? autoRemind { set; get; }
        public string devices { set; get; }
        public bool enable { set; get; }
    }
}
