/*
 * Maps the Orders table, plus several display fields that are not stored columns.
 */
using SqlSugar;
using System.Runtime.CompilerServices;

namespace GalveVo.kds.dto
{
    [SqlSugar.SugarTable("Orders")]
    public class KdsOrderDTO
    {
        /// <summary>
        /// Identity key, so the database assigns it on insert.
        /// </summary>
        [SqlSugar.SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int id { get; set; }

        public string orderDateTime { get; set; }

        /// <summary>
        /// IsIgnore leaves this out of SqlSugar reads and writes; it holds only what code sets. The
        /// same applies to tableName, tableType and tableStatus.
        /// </summary>
        [SqlSugar.SugarColumn(IsIgnore = true)]
        public string dishTime { get; set; }

        public int hallId { get; set; }

        public int tableId { get; set; }

        [SqlSugar.SugarColumn(IsIgnore = true)]
        public string tableName { get; set; }

        [SqlSugar.SugarColumn(IsIgnore = true)]
        public string tableType { get; set; }

        [SqlSugar.SugarColumn(IsIgnore = true)]
        public string tableStatus { get; set; }

        public int peopleNum { get; set; }

        public decimal factAmount { get; set; }

        public decimal amount { get; set; }

        public int isPayoff { get; set; }

        public string describe { get; set; }
    }
}
