/*
 * Maps rows of the AnnotateType table to an id, generated by the database, and a name.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("AnnotateType")]
    public class AnnotateTypeDTO
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }
        public String name { get; set; }
    }

}
