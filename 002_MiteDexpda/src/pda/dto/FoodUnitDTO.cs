namespace MiteDex.pda.dto {
    /// <summary>
    /// 菜品价格
    /// </summary>
    public class FoodUnitDTO {

        /// <summary>
        /// 单位
        /// </summary>
        public string unitKey { get; set; }

        /// <summary>
        /// 菜品单价
        /// </summary>
        public decimal price { get; set; }

        /// <summary>
        /// ip价格
        ///     
        /// </summary>
        public decimal vipPrice { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string unit { get; set; }
    }
}
