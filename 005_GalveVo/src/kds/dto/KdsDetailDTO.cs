/*
 * Maps rows of the Detail table, one dish line of an order each, with several properties renamed
 * to differing column names.
 */
using SqlSugar;
using System.Runtime.CompilerServices;

namespace GalveVo.kds.dto
{
    [SqlSugar.SugarTable("Detail")]
    public class KdsDetailDTO
    {
        [SqlSugar.SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }

        /// <summary>
        /// Also maps the id column, so it carries the same value as the key above.
        /// </summary>
        [SqlSugar.SugarColumn(ColumnName = "id")]
        public int detailId { get; set; }

        public int orderId { get; set; }

        public int addNum { get; set; }

        public int categoryId { get; set; }

        public string categoryname { get; set; }

        public int menuId { get; set; }

        public string menuname { get; set; }

        public string unit { get; set; }

        public decimal price { get; set; }

        public decimal quantity { get; set; }

        public decimal discount { get; set; }

        public decimal amount { get; set; }

        public int outTag { get; set; }

        /// <summary>
        /// The oddt column is read as a string, not a date.
        /// </summary>
        [SqlSugar.SugarColumn(ColumnName = "oddt")]
        public string dishTime { get; set; }

        /// <summary>
        /// Maps the describe column.
        /// </summary>
        [SqlSugar.SugarColumn(ColumnName = "describe")]
        public string remark { get; set; }
    }
}
