/*
 * Implements IOrderService by forwarding each call, with its out error, to other services.
 * Placing, cancelling and modifying orders go to DishOrderService; printing and querying by table
 * id go to OptionOrderService.
 */
using MiteDex.pda.service;
using PosTunnel.pda;
using PosTunnel.pda.bo;

namespace MiteDex.pda
{
    public class OrderService : IOrderService
    {

        public bool cancelOrder(OrderInfoBO orderInfo, out string error)
        {
            return DishOrderService.cancelOrder(orderInfo,out error);
        }

        /// <summary>
        /// Returns dishOrder's result unchanged: the short order number, string.Empty after a
        /// failed check, or null after a failed submission.
        /// </summary>
        public string dishOrder(DishOrderBO orderBO, out string error)
        {
            return DishOrderService.dishOrder(orderBO, out error);
        }

        public bool modifyOrder(OrderInfoBO orderInfo, out string error)
        {
            return DishOrderService.modifyOrder(orderInfo, out error);
        }

        public bool printOrder(string tableId,out string error)
        {
            return OptionOrderService.printOrder(tableId, out error);
        }

        public OrderInfoBO queryOrder(string tableId, out string error)
        {
            return OptionOrderService.queryOrder(tableId, out error);
        }
    }
}
