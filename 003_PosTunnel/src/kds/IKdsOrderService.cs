/*
 * Declares an order query by KdsOrderFilter and a single-order update, each with an out error
 * string.
 */
using System;
using System.Collections.Generic;
using PosTunnel.kds.bo;
using PosTunnel.kds.filter;

namespace PosTunnel.kds
{
    public interface IKdsOrderService
    {

        List<KdsOrderBO> queryOrders(KdsOrderFilter filter,out String error);
       
       bool modifyOrder(KdsOrderBO orderBO ,out String error);
    }
}
