/*
 * Handles four order operations sent by a handheld device (query, print, cancel and modify), each
 * arriving as a serialized PdaRequest string. The public methods only pass their action name to
 * methodAction. methodAction converts the request, checks the device and body, calls the matching
 * OrderDataService plugin method and wraps its result or error text in a BaseResponse. Every path,
 * including early returns and exceptions, ends in a finally block that logs the response with the
 * waiter password masked.
 */
namespace EscortService.escort.service.pda
{
    using EscortService.escort.common.web.response;
    using EscortService.escort.service.pda.plugin;
    using EscortService.escort.service.pda.request;
    using EscortService.escort.util;
    using PosTunnel.pda.bo;
    using System;
    using System.Reflection;
    using ToolsCommon.escort.util;

    public class OrderOptionService
    {
        /// <summary>
        /// Action names that methodAction compares to pick its branch; each public entry point
        /// passes exactly one of them.
        /// </summary>
        private static readonly string ACTION_QUERY;
        private static readonly string ACTION_PRINT;
        private static readonly string ACTION_CANCEL;
        private static readonly string ACTION_MODIFY;
        static OrderOptionService()
        {
            ACTION_QUERY = "queryOrder";
            ACTION_PRINT = "printOrder";
            ACTION_CANCEL = "cancelOrder";
            ACTION_MODIFY = "modifyOrder";
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static BaseResponse queryOrder(string param)
        {
            return methodAction(param, ACTION_QUERY);
        }

        public static BaseResponse printOrder(string param)
        {
            return methodAction(param, ACTION_PRINT);
        }

        public static BaseResponse cancelOrder(string param)
        {
            return methodAction(param, ACTION_CANCEL);
        }

        public static BaseResponse modifyOrder(string param)
        {
            return methodAction(param, ACTION_MODIFY);
        }

        /// <summary>
        /// Always returns a BaseResponse and never throws. Validation failures return early with
        /// PARAM_IS_NULL or BUSINESS_FAIL, plugin-reported errors give BUSINESS_ERROR with the
        /// plugin's text, and any exception gives a generic BUSINESS_ERROR.
        /// </summary>
        private static BaseResponse methodAction(string param, string action)
        {
            // Placeholder that every path below overwrites; it only keeps the variable assigned
            // for the finally block.
            BaseResponse response = ResponseBuilder.fail("初始化");
            // Declared outside the try so the finally block can reach whichever order object the
            // query, modify or cancel branch produced.
            OrderInfoBO orderInfoBO = null;
            try
            {
                PdaRequest request = ConvertUtil.toObject<PdaRequest>(param);
                // Both a device id and a body are required before any action runs.
                if (Assert.isBlank(request.device) || Assert.isNull(request.body))
                {
                    response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "业务参数不完整~");
                }
                else
                {
                    // Stays empty unless a plugin call fills it; an empty value at the end is what
                    // selects the success response.
                    string error = "";
                    object data = null;
                    OptionData option = null;
                    // These are separate ifs, but the action constants differ, so only one branch
                    // runs per call.
                    if (action.Equals(ACTION_QUERY))
                    {
                        option = ConvertUtil.toObject<OptionData>(request.body);
                        // Query and print both need a table id, so a missing body or blank tableId
                        // fails before the plugin is called.
                        if (Assert.isNull(option) || Assert.isBlank(option.tableId))
                        {
                            response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "桌号不能为空~");
                            return response;
                        }
                        orderInfoBO = OrderDataService.getInstance().queryOrder(option.tableId, out error);
                        // A plugin error or a missing order returns here with BUSINESS_FAIL,
                        // unlike the BUSINESS_ERROR used at the end for the other actions. The
                        // finally block still logs the response on these early returns.
                        if (Assert.isNotBlank(error))
                        {
                            response = ResponseBuilder.fail(ResponseCode.BUSINESS_FAIL, error);
                            return response;
                        }
                        if (Assert.isNull(orderInfoBO))
                        {
                            response = ResponseBuilder.fail(ResponseCode.BUSINESS_FAIL, "订单不存在");
                            return response;
                        }
                        // The request's waiter credentials and table id are copied onto the
                        // returned order, so the response data carries them alongside the order.
                        orderInfoBO.waiterCode = option.waiterCode;
                        orderInfoBO.waiterPwd = option.waiterPwd;
                        orderInfoBO.tableId = option.tableId;
                        data = orderInfoBO;
                    }
                    if (action.Equals(ACTION_PRINT))
                    {
                        option = ConvertUtil.toObject<OptionData>(request.body);
                        if (Assert.isNull(option) || Assert.isBlank(option.tableId))
                        {
                            response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "桌号不能为空~");
                            return response;
                        }
                        // Print returns only the plugin's boolean as data.
                        data = OrderDataService.getInstance().printOrder(option.tableId, out error);
                    }
                    if (action.Equals(ACTION_MODIFY))
                    {
                        // Modify and cancel take the whole body as an OrderInfoBO and pass it to
                        // the plugin without a table check. Here orderInfoBO also becomes the
                        // object the finally block masks.
                        orderInfoBO = ConvertUtil.toObject<OrderInfoBO>(request.body);
                        data = OrderDataService.getInstance().modifyOrder(orderInfoBO, out error);
                    }
                    if (action.Equals(ACTION_CANCEL))
                    {
                        orderInfoBO = ConvertUtil.toObject<OrderInfoBO>(request.body);
                        data = OrderDataService.getInstance().cancelOrder(orderInfoBO, out error);
                    }
                    // Reached by all four actions; for query the error is always blank here,
                    // because errors returned earlier.
                    if (Assert.isNotBlank(error))
                    {
                        response = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, error);
                    }
                    else
                    {
                        response = ResponseBuilder.succ(data);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception, such as a body that cannot be converted, is reported with a
                // generic message, and the exception itself goes only to the log.
                response = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "订单综合业务处理异常");
                LogUtil.error("订单综合业务处理异常", exception);
            }
            finally
            {
                // If the response holds the order object, the log shows asterisks instead of the
                // password. The original value is restored afterwards, so the returned data is
                // unchanged.
                string waiterPwd = null;
                if (Assert.isNotNull(orderInfoBO))
                {
                    waiterPwd = orderInfoBO.waiterPwd;
                    orderInfoBO.waiterPwd = "******";
                }
                LogUtil.info("订单综合业务处理结果：" + ConvertUtil.toString(response));
                if (Assert.isNotNull(orderInfoBO))
                {
                    orderInfoBO.waiterPwd = waiterPwd;
                }
            }
            return response;
        }
    }
}
