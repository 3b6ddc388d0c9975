using System.Collections.Generic;

namespace MiteDex.pda.response.food {
    public class FoodData {

        /// <summary>
        /// The version arrives as text and is not compared or parsed here.
        /// </summary>
        public string version { get; set; }
        public List<FoodItem> records { get; set; }
    }

    /// <summary>
    /// Each record is one dish with its category fields repeated. CategoryDTO and MenuDTO each hold
    /// one of those two halves.
    /// </summary>
    public class FoodItem {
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
        /// A dish may list several units, each with its own price and vipPrice. The fields are the
        /// same as in FoodUnitDTO.
        /// </summary>
        public List<FoodUnit> units { get; set; }
    }

    public class FoodUnit {
        public string unitKey { get; set; }


        public decimal price { get; set; }


        public decimal vipPrice { get; set; }

        public string unit { get; set; }
    }
}
