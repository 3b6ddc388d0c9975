using MiteDex.pda.request.order;
using System.Collections.Generic;

namespace MiteDex.pda.request {
    /// <summary>
    /// 标记菜已打印 赠菜 菜品退菜
    /// </summary>
    public class OptionRequest : BaseRequest {
        /// <summary>
        /// 操作类型 
        /// 101 标记已打印 
        /// 103 赠菜 
        /// 102：菜品退菜 （不允许一次性退一整个订单）
        /// </summary>
        public string actionType { get; set; }
        /// <summary>
        /// 订单key
        /// </summary>
        public string saasOrderKey { get; set; }
        /// <summary>
        /// 标记已打印和赠菜拿主订单 退菜部分退菜采用子订单 中途变价采用子订单 
        /// 部分退菜：
        /// A:要退的菜的itemKey, 传此itemKey的数量，例如原先传3份，实际退掉1份，则此处itemKey的数量也改为padiNumber。 （退赠菜一定要传原数量，不能改为可以退的数量，否则影响返回赠菜的数量）
        /// B:如果存在是套餐的情形（套餐里面存在不打印的菜），那么对应的套餐明细的itemKey传实际退掉的份数。
        ///
        /// 此外，部分退菜-已打印的菜，必须要传退菜原因（foodBreakageReason），且退菜份数(foodBreakageNumber)要小于点的份数(foodNumber)。
        /// </summary>
        public List<OptionItem> foodLst { get; set; }
    }
}
