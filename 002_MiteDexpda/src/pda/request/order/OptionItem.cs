namespace MiteDex.pda.request.order {
    /**
     * @Description: 菜品项
     */
    public class OptionItem {

        /// <summary>
        /// 菜品主键 isBreakage = N 时：必传
        /// isBreakage = Y 时： 必须传 父菜的itemKey
        /// </summary>
        public string itemKey { get; set; }

        /// <summary>
        /// 套餐的话传菜名 有是非套餐子菜需要退的话 也要传菜名 与itemKey必须同时存在
        /// </summary>
        public string foodName { get; set; }

        /// <summary>
        /// 菜品编码
        /// </summary>
        public string foodCode { get; set; }

        /// <summary>
        /// 菜品别名
        /// </summary>
        public string foodAliasName { get; set; }

        /// <summary>
        /// 菜的数量  比如  菜是点了3份中的1份退 此处NUM 才传1
        /// </summary>
        public decimal foodNumber { get; set; }

        /// <summary>
        /// 备注
        /// A:未制作菜   必传  传菜备注
        /// B:已制作菜   可不传  若不传 会按照默认退菜原因
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 改菜价至
        /// </summary>
        public string modifyFoodPrice { get; set; }

        /// <summary>
        /// 折扣率
        /// </summary>
        public string foodDiscountRate { get; set; }

        /// <summary>
        /// 只有退菜时使用 传退菜份数 （必传）
        /// </summary>
        public string foodBreakageNumber { get; set; }

        /// <summary>
        /// 退菜原因（必传）
        /// </summary>
        public string foodBreakageReason { get; set; }

        /// <summary>
        /// 更新辅助单位数量
        /// </summary>

        public int unitAdjuvantNumber { get; set; }

        /// <summary>
        /// 退菜标识 Y 退菜   必需填 主菜itemKey   N 赠菜 必需填 最小退菜子菜itemKey
        /// 主菜退了 赠菜不会退的，但是子菜退了  赠菜也会跟随着退掉（加了两个非只要任其一为Y） 同时出现 第一个是公用属性
        /// </summary>
        public string isBreakage { get; set; }
    }
}
