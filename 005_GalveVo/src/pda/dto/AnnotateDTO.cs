/*
 * Maps rows of the Annotate table. Each row links a name to an annotation type, a category and a
 * menu item, with a type code and a decimal value.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("Annotate")]
    public class AnnotateDTO
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }
        public String name { get; set; }

        public int annotateTypeId { get; set; }

        public int categoryId { get; set; }

        /// <summary>
        /// The property names differ from their columns: type reads aType and value reads aValue.
        /// </summary>
        [SugarColumn(ColumnName = "aType")]
        public int type { get; set; }

        [SugarColumn(ColumnName = "aValue")]
        public decimal value { get; set; }
        public int menuId { get; set; }
    }
}
