/*
 * Shapes of a finished order as uploaded to the cloud server: an OrderBO header holding a list of
 * OrderInfoBO lines. Neither class carries the Serializable mark that the other payloads have.
 */
using System.Collections.Generic;

namespace EscortService.escort.cloud.bo {
    /// <summary>
    /// Filled by OrderEventService.buildOrder from a PdaOrder, which leaves waiter and device
    /// unset. amount is the sum of every line's quantity times price plus that line's note charges.
    /// </summary>
    public class OrderBO {
        /// <summary>
        /// 服务商编号
        /// </summary>
        public string waiter { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string serial { get; set; }
        /// <summary>
        /// 老订单编号
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        /// 排队号/桌号
        /// </summary>
        public string tableId { get; set; }
        /// <summary>
        /// 点单设备
        /// </summary>
        public string device { get; set; }
        /// <summary>
        /// 就餐人数
        /// </summary>
        public int peopleNum { get; set; }
        /// <summary>
        /// 消费金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 订单备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string createTime { get; set; }
        /// <summary>
        /// 点单时间
        /// </summary>
        public string orderTime { get; set; }
        /// <summary>
        /// 点单菜式
        /// </summary>
        public List<OrderInfoBO> data { get; set; }
    }

    /// <summary>
    /// Only menuId, menuName, price, quantity and unit are filled when orders are uploaded; odId,
    /// the category fields and remark stay at their defaults. quantity is decimal, so a fractional
    /// amount such as 0.5 of a unit is carried as it is.
    /// </summary>
    public class OrderInfoBO {
        /// <summary>
        /// 明细编号
        /// </summary>
        public int odId { get; set; }
        /// <summary>
        /// 菜式类型
        /// </summary>
        public string categoryId { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string categoryName { get; set; }
        /// <summary>
        /// 菜式编号
        /// </summary>
        public string menuId { get; set; }
        /// <summary>
        /// 菜式名称
        /// </summary>
        public string menuName { get; set; }
        /// <summary>
        /// 菜式价格
        /// </summary>
        public decimal price { get; set; }
        /// <summary>
        /// 点单数量
        /// </summary>
        public decimal quantity { get; set; }
        /// <summary>
        /// 计量单位
        /// </summary>
        public string unit { get; set; }
        /// <summary>
        /// 菜式备注
        /// </summary>
        public string remark { get; set; }
    }
}
