/*
 * Exposes the handheld's order operations by forwarding each call unchanged to DishOrderService or
 * OptionOrderService, which fill the error out-parameter.
 */
using GalveVo.pda.service;
using PosTunnel.pda;
using PosTunnel.pda.bo;

namespace GalveVo.pda
{
    public class OrderService : IOrderService
    {
        public string dishOrder(DishOrderBO orderBO, out string error)
        {
           // Gets a new or existing order id as a string, or an empty string with error set when
           // the order is rejected or fails.
           return DishOrderService.dishOrder(orderBO,out error);
        }

        public bool cancelOrder(OrderInfoBO orderInfo, out string error)
        {
           return OptionOrderService.cancelOrder(orderInfo, out error);
        }

        public bool modifyOrder(OrderInfoBO orderInfo, out string error)
        {
            return OptionOrderService.modifyOrder(orderInfo, out error);
        }

        public bool printOrder(string tableId, out string error)
        {
           return OptionOrderService.printOrder(tableId, out error);
        }

        public OrderInfoBO queryOrder(string tableId, out string error)
        {
           return OptionOrderService.queryOrder(tableId, out error);
        }
    }
}
