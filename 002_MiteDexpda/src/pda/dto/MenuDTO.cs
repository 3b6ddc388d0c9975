using System.Collections.Generic;

namespace MiteDex.pda.dto {
    /// <summary>
    /// 菜
    /// </summary>
    public class MenuDTO {
        /// <summary>
        /// 菜品分类Id
        /// </summary>
        public string foodCategoryCode { get; set; }

        /// <summary>
        /// 菜品Id
        /// </summary>
        public string foodID { get; set; }

        /// <summary>
        /// 菜品主键
        /// </summary>
        public string foodKey { get; set; }

        /// <summary>
        /// 菜品编码
        /// </summary>
        public string foodCode { get; set; }

        /// <summary>
        /// 菜品名称
        /// </summary>
        public string foodName { get; set; }


        /// <summary>
        /// 是否时价：0=否 1=是
        /// </summary>
        public int isTempFood { get; set; }


        /// <summary>
        /// 做法组
        /// </summary>
        public string makingMethodGroupList { get; set; }

        /// <summary>
        /// 口味组
        /// </summary>
        public string tasteGroupList { get; set; }

        /// <summary>
        /// The dish links to its category through foodCategoryCode, matching CategoryDTO. units
        /// uses FoodUnitDTO, which has the same fields as FoodUnit.
        /// </summary>
        public List<FoodUnitDTO> units { get; set; }


    }
}
