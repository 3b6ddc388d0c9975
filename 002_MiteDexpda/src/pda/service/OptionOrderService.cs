/*
 * Both public methods run the same chain: checkParam makes sure a token exists, finds the table by
 * id and requires a non-blank saasOrderKey; that key then goes in an OptionRequest posted to
 * either the order-query or the print endpoint. A response counts only when its success flag and
 * its code both match, and any failure reaches the caller through the out error string. Exceptions
 * are caught, logged and turned into fixed messages, so neither method throws to its caller.
 * queryOrder maps the bill's food lines into OrderDetailBO values, and printOrder only reports
 * whether the request was accepted.
 */
using System;
using System.Collections.Generic;
using MiteDex.pda.request;
using MiteDex.pda.response;
using MiteDex.pda.response.order;
using MiteDex.pda.response.table;
using MiteDex.pda.util;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;

namespace MiteDex.pda.service
{
    /// <summary>
    /// Looks up a table's open bill, or asks for it to be printed, through its saasOrderKey.
    /// </summary>
    public class OptionOrderService
    {
        static OptionOrderService()
        {
            // As a static constructor this runs once, before the first call into the class, and
            // passes this class's type to LogUtil.init.
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Returns null with error set when the table lookup fails or the table has no open bill.
        /// The default login error is overwritten by the table search.
        /// </summary>
        private static TableItem checkParam(String tableId, out string error)
        {
            error = "";

            PeopleService.httpDefaultLogin(out error);
            TableItem tableItem = TableHttpService.httpSearchTable(tableId, out error);
            // Only the search's error decides the outcome here, so a failed default login surfaces
            // only if it makes the table search fail.
            if (Assert.isNotBlank(error))
            {
                LogUtil.error("餐桌验证：" + error);
                return null;
            }

            // A blank order key means the bill does not exist or has already been settled.
            if (Assert.isBlank(tableItem.saasOrderKey))
            {
                error = "订单不存在或已结账";
                LogUtil.error("账单验证：" + error);
                return null;
            }

            return tableItem;
        }

        public static OrderInfoBO queryOrder(string tableId, out string error)
        {
            error = "";
            try
            {
                TableItem tableItem = checkParam(tableId, out error);
                // Callers test error rather than the returned value.
                if (Assert.isNotBlank(error))
                {
                    return null;
                }

                OptionRequest request = new OptionRequest
                {
                    saasOrderKey = tableItem.saasOrderKey
                };

                // The query request carries just the order key, with no actionType, unlike the
                // print request.
                string cnt = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.QUERY_ORDER), request, out error);
                if (Assert.isBlank(error))
                {
                    BaseResponse<OrderData> response = ConvertUtil.toObject<BaseResponse<OrderData>>(cnt);
                    if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                    {
                        OrderData orderData = response.data;
                        // A null foodSumLst is treated as empty, so an open bill with no lines
                        // gives an OrderInfoBO with an empty details list.
                        List<OrderDetailBO> detailBos = new List<OrderDetailBO>();
                        // Every line arrives unmodified, with outTag and isModify both false.
                        foreach (DetailList detail in orderData.foodSumLst ?? new List<DetailList>())
                        {
                                detailBos.Add(new OrderDetailBO
                                {
                                    detailId = detail.itemKey,
                                    menuId = detail.foodCode,
                                    menuName = detail.foodName,
                                    quantity = detail.foodNumber,
                                    price = detail.foodProPrice,
                                    unit = detail.unit,
                                    outTag = false,
                                    isModify = false
                                });
                        }

                        // orderId is read back from the response rather than from the table
                        // lookup, and amount is the server's foodAmount, not a sum of the lines.
                        return new OrderInfoBO
                        {
                            tableId = tableId,
                            amount = orderData.foodAmount,
                            orderId = orderData.saasOrderKey,
                            details = detailBos
                        };
                    }

                    // A rejected request returns null with the server's message.
                    error = response.msg;
                }
            }
            catch (Exception e)
            {
                error = "查询订单异常";
                LogUtil.error("查询订单异常", e);
            }

            // Reached after a transport error from post, a rejected response, or an exception; in
            // each case error holds the reason.
            return null;
        }

        public static bool printOrder(String tableId, out string error)
        {
            error = "";
            try
            {
                TableItem tableItem =checkParam(tableId, out error);
                if (Assert.isNotBlank(error))
                {
                    return false;
                }

                // Apart from the endpoint, this actionType is the only difference from the query
                // request.
                OptionRequest request = new OptionRequest
                {
                    actionType = "JZQD",
                    saasOrderKey = tableItem.saasOrderKey
                };

                string cnt = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.PRINT), request, out error);
                if (Assert.isBlank(error))
                {
                    // The body is parsed only to read its success flag, code and message; the
                    // order data in it is not used.
                    BaseResponse<OrderData> response = ConvertUtil.toObject<BaseResponse<OrderData>>(cnt);
                    if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                    {
                        return true;
                    }

                    // A rejected print request returns false with the server's message.
                    error = response.msg;
                }
            }
            catch (Exception e)
            {
                error = "打印订单异常";
                LogUtil.error("打印订单异常", e);
            }

            // False comes with a post error, the server's message, or the fixed exception message
            // in error.
            return false;
        }
    }
}
