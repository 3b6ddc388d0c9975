namespace MiteDex.pda.dto {
    /// <summary>
    /// 餐厅
    /// </summary>
    public class HallDTO {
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
    }
}
