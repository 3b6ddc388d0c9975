/*
 * Maps rows of the menu table: name, first letter, category, up to three price and unit pairs,
 * quantity and status.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("menu")]
    public class MenuDTO
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }
        public String name { get; set; }
        public String firstLetter { get; set; }
        public int categoryId { get; set; }

        public decimal price1 { get; set; }
        public String unit1 { get; set; }

        public decimal price2 { get; set; }
        public String unit2 { get; set; }

        public decimal price3 { get; set; }
        public String unit3 { get; set; }

        public decimal quantity { get; set; }

        public int status { get; set; }
        
        /// <summary>
        /// Stored in column isNewCreate and read here as a bool under a different name.
        /// </summary>
        [SugarColumn(ColumnName = "isNewCreate")]
        public bool customMenu { get; set; }
    }
}
