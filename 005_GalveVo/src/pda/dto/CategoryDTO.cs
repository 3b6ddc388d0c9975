/*
 * Maps rows of the Category table, the same table KdsCategoryDTO uses, and adds the category's
 * annotateTypeId link.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("Category")]
    public class CategoryDTO
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }
        public String name { get; set; }

        public int annotateTypeId { get; set; }
        
    }

}
