/*
 * SqlSugar entity for the kds_device table, with an auto-increment id, a code, name, address,
 * version and a nullable heartbeat time.
 */
using SqlSugar;
using System;

namespace EscortService.escort.service.model.kds
{
    [SugarTable("kds_device")]
    public class KdsDevice
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { set; get; }
        public string type { set; get; }
        public string code { set; get; }
        public string name { set; get; }
        public string address { set; get; }
        public string version { set; get; }
        public DateTime? heartbeat { set; get; }
    }
}
