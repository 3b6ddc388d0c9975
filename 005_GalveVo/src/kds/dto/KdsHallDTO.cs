/*
 * Maps the Hall table: an id key, not an identity, and a name.
 */
using SqlSugar;
using System;

namespace GalveVo.kds.dto
{
    [Serializable]
    [SqlSugar.SugarTable("Hall")]
    public class KdsHallDTO
    {
        [SqlSugar.SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }

        public string name { get; set; }
    }
}
