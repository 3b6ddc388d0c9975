using System.Collections.Generic;

namespace MiteDex.pda.response.table {
    public class TableData {
        /// <summary>
        /// May be null. The table loader then caches a tuple whose fields are all null.
        /// </summary>
        public List<TableItem> records { get; set; }
    }

    /// <summary>
    /// The table cache is keyed by tableCode. Records with a blank tableCode are dropped, and the
    /// first record seen for an areaID supplies that area's hall entry.
    /// </summary>
    public class TableItem {
        /// <summary>
        /// 后台就放id
        /// </summary>
        public string areaID { get; set; }

        /// <summary>
        /// 1
        /// </summary>
        public string areaKey { get; set; }

        /// <summary>
        /// 餐厅1
        /// </summary>
        public string areaName { get; set; }


        /// <summary>
        /// 243fa4f5-36c1-42c9-82a2-67c086d4c8c2
        /// </summary>
        public string tableID { get; set; }

        /// <summary>
        /// 1001
        /// </summary>
        public string tableCode { get; set; }

        /// <summary>
        /// 餐台（餐桌）1号台
        /// </summary>
        public string tableName { get; set; }

        /// <summary>
        /// 10=空闲,20=已开台,30=锁台,40=预约
        /// </summary>
        public int tableStatus { get; set; }

        /// <summary>
        /// 绑定的订单
        /// </summary>
        public string orderKey { get; set; }

        /// <summary>
        /// 绑定的订单
        /// </summary>
        public string saasOrderKey { get; set; }
        /// <summary>
        /// 订单创建时间
        /// </summary>
        public string orderCreateTime { get; set; }
        /// <summary>
        /// 订单总金额
        /// </summary>
        public decimal orderTotalAmount { get; set; }
        /// <summary>
        /// 开台员工ID
        /// </summary>
        public string createBy { get; set; }
    }
}
