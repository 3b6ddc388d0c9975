using MiteDex.pda.request.order;

namespace MiteDex.pda.request {
    /**
     * @Description: 请求类
     */
    public class OrderRequest : BaseRequest {
        /// <summary>
        /// 操作类型：
        /// 001 	购物场景 
        /// 002（结账）
        /// </summary>
        public string actionType { get; set; }

        /// <summary>
        /// 每次提交订单的唯一批次识别码（暂不需要）
        /// </summary>
        public string submitBatchNo { get; set; }

        /// <summary>
        /// 订单结构体
        /// </summary>
        public OrderInfo orderJson { get; set; }
    }
}
