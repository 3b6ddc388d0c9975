/*
 * Places a dish order sent by a PDA. PdaOrderService records the request first, and if that record
 * already carries an order number, the number is returned without placing the order again.
 * Otherwise the body is converted to DishOrderBO and sent through OrderDataService, and the result
 * is written back onto the record.
 */
using EscortService.escort.common.web.response;
using EscortService.escort.service.pda.request;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.model.pda;
using EscortService.escort.constant;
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
            BaseResponse rvo = ResponseBuilder.fail("初始化");
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                // A missing device code or body is answered with PARAM_IS_NULL before any record
                // is made.
                if (Assert.isBlank(request.device) || Assert.isNull(request.body))
                {
                    rvo = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "业务参数不完整~");
                    return rvo;
                }
                PdaOrder order = PdaOrderService.save(request);
                // A resent serial whose order was placed answers with that order's number.
                if (Assert.isNotNull(order) && Assert.isNotBlank(order.orderId))
                {
                    rvo = ResponseBuilder.succ(order.orderId);
                    return rvo;
                }

                string error = "";
                DishOrderBO dishOrder = ConvertUtil.toObject<DishOrderBO>(request.body);
                // orderNo is passed through as an object and is only turned into a string when
                // stored on the record.
                Object orderNo = OrderDataService.getInstance().dishOrder(dishOrder, out error);
                if (Assert.isBlank(error))
                {
                    rvo = ResponseBuilder.succ(orderNo);
                }
                else
                {
                    rvo = ResponseBuilder.fail(error);
                }
                // The record is marked DONE whether placement succeeded or failed, and remark
                // keeps the serialized response so the outcome stays visible. If orderNo is null,
                // orderId becomes an empty string, which the check above treats as blank.
                if (Assert.isNotNull(order))
                {
                    order.orderId = "" + orderNo;
                    order.status = OrderStatus.DONE;
                    order.content = ConvertUtil.toString(request.body);
                    order.remark = string.Format("下单结果：{0}", ConvertUtil.toString(rvo));
                    PdaOrderService.update(order);
                }
            }
            catch (Exception ex)
            {
                rvo = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "下单接口异常");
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
