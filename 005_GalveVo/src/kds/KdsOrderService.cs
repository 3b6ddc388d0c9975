/*
 * Implements the external order interface by passing order queries and order changes to the static
 * methods of KdsOrderServiceImpl, including the out error text.
 */
using PosTunnel.kds;
using PosTunnel.kds.bo;
using PosTunnel.kds.filter;
using GalveVo.kds.service;
using System.Collections.Generic;

namespace GalveVo.kds
{
    /// 餐厅外部服务接口实现
    public class KdsOrderService : IKdsOrderService
    {
        public bool modifyOrder(KdsOrderBO orderBO, out string error)
        {
            return KdsOrderServiceImpl.modifyOrder(orderBO, out error);
        }

        public List<KdsOrderBO> queryOrders(KdsOrderFilter filter, out string error)
        {
            return KdsOrderServiceImpl.queryOrders(filter, out error);
        }
    }
}
