using EscortService.escort.common.web.response;
using EscortService.escort.service.pda.request;
using PosTunnel.pda.bo;
using System;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.pda
{
    public class OrderDishService
    {
        static OrderDishService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }


        public static BaseResponse dishOrder(string param)
        {
            BaseResponse rvo = EscortService.escort.common.web.response.ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                if (Assert.isBlank(request.device) || Assert.isNull(request.body))
                {
                    rvo = EscortService.escort.common.web.response.ResponseBuilder.fail(EscortService.escort.common.web.response.ResponseCode.PARAM_IS_NULL, "业务参数不完整~");
                    return rvo;
                }
                EscortService.escort.service.model.pda.PdaOrder order = EscortService.escort.service.pda.PdaOrderService.save(request);
                // A resent serial whose order was placed answers with that order's number.
                if (Assert.isNotNull(order) && Assert.isNotBlank(order.orderId))
                {
                    rvo = EscortService.escort.common.web.response.ResponseBuilder.succ(order.orderId);
                    return rvo;
                }

                string error = "";
                DishOrderBO dishOrder = ConvertUtil.toObject<DishOrderBO>(request.body);
                Object orderNo = EscortService.escort.service.pda.plugin.OrderDataService.getInstance().dishOrder(dishOrder, out error);
                if (Assert.isBlank(error))
                {
                    rvo = EscortService.escort.common.web.response.ResponseBuilder.succ(orderNo);
                }
                else
                {
                    rvo = EscortService.escort.common.web.response.ResponseBuilder.fail(error);
                }
                if (Assert.isNotNull(order))
                {
                    order.orderId = "" + orderNo;
                    order.status = EscortService.escort.constant.OrderStatus.DONE;
                    order.content = ConvertUtil.toString(request.body);
                    order.remark = string.Format("下单结果：{0}", ConvertUtil.toString(rvo));
                    EscortService.escort.service.pda.PdaOrderService.update(order);
                }
            }
            catch (Exception ex)
            {
                rvo = EscortService.escort.common.web.response.ResponseBuilder.fail(EscortService.escort.common.web.response.ResponseCode.BUSINESS_ERROR, "下单接口异常");
                LogUtil.error("下单接口异常", ex);
            }
            finally
            {
                LogUtil.info("下单接口：" + ConvertUtil.toString(rvo));
            }
            return rvo;

        }
    }
}
