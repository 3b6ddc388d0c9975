/*
 * Property-only classes for an order reply: OrderData carries order-level fields and a foodSumLst
 * of DetailList rows, one row per ordered item.
 */
using System.Collections.Generic;

namespace MiteDex.pda.response.order {
    public class DetailList {
        public string promotionIDLst { get; set; }
        public string foodCategorySortIndex { get; set; }
        public string foodPayPrice { get; set; }
        public string isDiscount { get; set; }
        public string isSFDetail { get; set; }
        public string foodRemark { get; set; }
        public string isBatching { get; set; }
        public string foodKey { get; set; }
        /// <summary>
        /// itemID is an int while itemKey below is a string; they are separate fields and neither
        /// is derived from the other here.
        /// </summary>
        public int itemID { get; set; }
        public string foodName { get; set; }
        public string maxID { get; set; }
        public string makeStatus { get; set; }
        public string foodCancelNumber { get; set; }
        public string foodAliasName { get; set; }
        public string foodSendNumber { get; set; }
        public string foodCategoryName { get; set; }
        public string isSetFood { get; set; }
        public string parentFoodFromItemKeyX { get; set; }
        public string itemKey { get; set; }
        public string unit { get; set; }
        /// <summary>
        /// Only these three row fields are decimal, so price, count and member price can be used in
        /// sums without parsing; foodPayPrice above stays a string.
        /// </summary>
        public decimal foodProPrice { get; set; }
        public decimal foodNumber { get; set; }
        public decimal foodVipPrice { get; set; }
        public string unitAdjuvantNumber { get; set; }
        public string foodCode { get; set; }
        public string unitAdjuvant { get; set; }
    }

    public class OrderData {
        public string saasOrderKey { get; set; }
        public string channelKey { get; set; }
        public string channelName { get; set; }
        /// <summary>
        /// foodAmount is the order-level total as a decimal; nothing in these classes recomputes it
        /// from the rows.
        /// </summary>
        public decimal foodAmount { get; set; }
        public string createBy { get; set; }
        public string startTime { get; set; }
        public string timeNameStart { get; set; }
        public string orderStatus { get; set; }

        public List<DetailList> foodSumLst { get; set; }
    }
}
