/*
 * SqlSugar entity for sys_version: a typed, coded, named version entry with a remark and a file
 * path.
 */
using SqlSugar;

namespace EscortService.escort.service.model.system
{
    [SugarTable("sys_version")]
    public class SysVersion
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { set; get; }
        public string type { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public string version { set; get; }
        public string remark { set; get; }
        public string filePath { set; get; }
    }
}
