/*
 * SqlSugar entity for pda_device; its id is a primary key but not an identity, rememberMe maps to
 * remember_me, and config is ignored by SqlSugar, so it must be filled separately.
 */
using SqlSugar;

namespace EscortService.escort.service.model.pda
{
    [SugarTable("pda_device")]
    public class PdaDevice
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public string version { set; get; }
        [SugarColumn(ColumnName = "remember_me")]
        public bool rememberMe { set; get; }
        public string remark { set; get; }
        public bool enable { set; get; }
        [SugarColumn(IsIgnore = true)]
        public PdaHome config { set; get; }
    }
}
