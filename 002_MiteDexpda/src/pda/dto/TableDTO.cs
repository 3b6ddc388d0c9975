namespace MiteDex.pda.dto {
    /// <summary>
    /// 餐桌
    /// </summary>
    public class TableDTO {
        /// <summary>
        /// 后台就放id
        /// </summary>
        public string areaID { get; set; }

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
        ///  10=空闲,20=已开台,30=锁台,40=预约
        /// </summary>
        public int tableStatus { get; set; }
        /// <summary>
        /// 绑定的订单
        /// </summary>
        public string orderKey { get; set; }
    }
}
