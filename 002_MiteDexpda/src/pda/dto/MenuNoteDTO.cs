namespace MiteDex.pda.dto {
    /// <summary>
    /// 口味备注
    /// </summary>
    public class MenuNoteDTO {

        /// <summary>
        /// 备注编号
        /// </summary>
        public string menuId { get; set; }

        /// <summary>
        /// 备注名称
        /// </summary>
        public string notesName { get; set; }


        /// <summary>
        /// 加价类型：1= 金额加减，2=比例
        /// </summary>
        public string addPriceType { get; set; }

        /// <summary>
        /// 加价值
        /// </summary>
        public decimal addPriceValue { get; set; }

        /// <summary>
        /// 是否系统默认：Y=是，N=否（kdt客户端默认显示忽略大小写）
        /// </summary>
        public string isDefault { get; set; }

        /// <summary>
        /// 后台传递的做法要求
        /// </summary>
        public string makeRemark { get; set; }

    }
}
