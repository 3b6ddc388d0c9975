/*
 * Declares placing, querying, cancelling, modifying and printing PDA orders, and every method
 * reports problems through an out error string.
 */
using System;
using PosTunnel.pda.bo;

namespace PosTunnel.pda
{
    public interface IOrderService
    {
        /// <summary>
        /// Placing an order returns a string, not a flag like the other write calls.
        /// </summary>
        String dishOrder(DishOrderBO orderBO, out string error);

        OrderInfoBO queryOrder(String tableId,out string error);
        
        //订单取消
        Boolean cancelOrder(OrderInfoBO orderInfo,out string error); 

        Boolean modifyOrder(OrderInfoBO orderInfo, out string error);

        Boolean printOrder(String tableId,out string error);

    }
}
