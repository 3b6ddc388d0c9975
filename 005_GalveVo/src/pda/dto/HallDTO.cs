/*
 * Maps rows of the Hall table to an id and a name.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("Hall")]
    public class HallDTO
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }

        public string name { get; set; }
       
    }
}
