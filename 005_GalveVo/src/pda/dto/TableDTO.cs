/*
 * Maps rows of the Tables table: the hall, code, name, status, type, capacity, lock state and
 * automatic settings of each table.
 */
using System;
using System.Linq.Expressions;
using SqlSugar;

namespace GalveVo.pda.dto
{
    [Serializable]
    [SugarTable("Tables")]
    public class TableDTO
    {
        [SugarColumn(IsPrimaryKey = true)]
        public int id { get; set; }

        public int hallId { get; set; }
        public string code { get; set; }
        public string name { get; set; }

        /// <summary>
        /// 餐桌状态，C 表示可用；R 表示预订中；B 表示在用，
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// Stored in column tatyp and read as a string. The KDS order query reports 1 when an order
        /// has no matching table.
        /// </summary>
        [SugarColumn(ColumnName = "tatyp")]
        public string type { get; set; }

        public int capacity { get; set; }

        /// <summary>
        /// 是否锁定
        /// </summary>
        [SugarColumn(ColumnName = "isUse")]
        public bool lockTable { get; set; }

        /// <summary>
        /// Column CINA holds the name read here as lockMan.
        /// </summary>
        [SugarColumn(ColumnName = "CINA")]
        public string lockMan { get; set; }

        public int autoMode { get; set; }
        public int autoPlan { get; set; }
    }
}
