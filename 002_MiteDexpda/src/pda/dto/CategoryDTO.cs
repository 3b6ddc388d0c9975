namespace MiteDex.pda.dto {
    /// <summary>
    /// 菜品分类
    /// </summary>
    public class CategoryDTO {
        /// <summary>
        /// 菜品分类Id
        /// </summary>
        public string foodCategoryID { get; set; }

        /// <summary>
        /// 菜品分类来源主键
        /// </summary>
        public string foodCategoryKey { get; set; }

        /// <summary>
        /// 菜品分类编码
        /// </summary>
        public string foodCategoryCode { get; set; }

        /// <summary>
        /// 菜品分类名称
        /// </summary>
        public string foodCategoryName { get; set; }
    }
}
