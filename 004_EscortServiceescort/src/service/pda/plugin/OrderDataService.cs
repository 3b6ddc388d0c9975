/*
 * Forwards order operations to an IOrderService plugin object and logs parameters and results
 * around each call: placing dishes, querying a table's order, cancelling, modifying and printing.
 * getInstance keeps one shared instance whose static orderService is replaced by a newly created
 * plugin object on every successful call. Every operation returns a default value with an error
 * string when no plugin is loaded or the call throws; otherwise it passes the plugin's own error
 * text through. Waiter passwords in OrderInfoBO are masked in these logs by toLogString.
 */
namespace EscortService.escort.service.pda.plugin
{
    using EscortService.escort.util;
    using PosTunnel.pda;
    using PosTunnel.pda.bo;
    using System;
    using System.Reflection;
    using ToolsCommon.escort.util;

    public class OrderDataService : PluginBaseService
    {
        private static OrderDataService INSTANCE;
        private static IOrderService orderService;

        static OrderDataService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Callers get the instance even when plugin creation fails. The failure is only logged,
        /// and orderService keeps its previous value, possibly null.
        /// </summary>
        public static OrderDataService getInstance()
        {
            if (Assert.isNull(INSTANCE))
            {
                INSTANCE = new OrderDataService();
            }
            string error = "";
            object instance = PluginBaseService.createInstance("OrderService", out error);
            if (Assert.isNotBlank(error))
            {
                LogUtil.error(error);
                return INSTANCE;
            }
            orderService = instance as IOrderService;
            return INSTANCE;
        }

        /// <summary>
        /// Serializes the order with waiterPwd temporarily set to asterisks, then restores it, so
        /// the caller's object is unchanged after logging. A null order is serialized as is.
        /// </summary>
        private static string toLogString(OrderInfoBO orderInfo)
        {
            if (Assert.isNull(orderInfo))
            {
                return ConvertUtil.toString(orderInfo);
            }
            string waiterPwd = orderInfo.waiterPwd;
            orderInfo.waiterPwd = "******";
            string text = ConvertUtil.toString(orderInfo);
            orderInfo.waiterPwd = waiterPwd;
            return text;
        }

        /// <summary>
        /// Returns the plugin's order number, or an empty string when no plugin is loaded or the
        /// call throws. The dish order parameter is logged in full, not through toLogString.
        /// </summary>
        public string dishOrder(DishOrderBO orderBO, out string error)
        {
            error = "";
            string orderNo = "";
            try
            {
                LogUtil.info(string.Format("点菜参数：{0}", ConvertUtil.toString(orderBO)));
                if (Assert.isNotNull(orderService))
                {
                    orderNo = orderService.dishOrder(orderBO, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]点菜结果：{1}", error, orderNo));
            }
            return orderNo;
        }

        /// <summary>
        /// The result is null when the plugin is missing or throws. The plugin may also return null
        /// with an empty error, which OrderOptionService reports as a missing order.
        /// </summary>
        public OrderInfoBO queryOrder(string tableId, out string error)
        {
            error = "";
            OrderInfoBO bo = null;
            try
            {
                LogUtil.info(string.Format("餐桌参数：tableId = {0}", tableId));
                if (Assert.isNotNull(orderService))
                {
                    bo = orderService.queryOrder(tableId, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                // The result is logged through toLogString, so the returned order's password is
                // masked only in the log.
                LogUtil.info(string.Format("[{0}]订单查询结果：{1}", error, toLogString(bo)));
            }
            return bo;
        }

        /// <summary>
        /// cancelOrder, modifyOrder and printOrder return false for a missing plugin or an
        /// exception. Otherwise they return the plugin's boolean together with whatever error text
        /// it set.
        /// </summary>
        public bool cancelOrder(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            bool result = false;
            try
            {
                LogUtil.info(string.Format("退菜参数：{0}", toLogString(orderInfo)));
                if (Assert.isNotNull(orderService))
                {
                    result = orderService.cancelOrder(orderInfo, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]退菜结果：{1}", error, result));
            }
            return result;
        }

        public bool modifyOrder(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            bool result = false;
            try
            {
                LogUtil.info(string.Format("修改菜品参数：{0}", toLogString(orderInfo)));
                if (Assert.isNotNull(orderService))
                {
                    result = orderService.modifyOrder(orderInfo, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]修改菜品结果：{1}", error, result));
            }
            return result;
        }

        public bool printOrder(string tableId, out string error)
        {
            error = "";
            bool result = false;
            try
            {
                LogUtil.info(string.Format("订单打印参数：tableId = {0}", tableId));
                if (Assert.isNotNull(orderService))
                {
                    result = orderService.printOrder(tableId, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]订单打印结果：{1}", error, result));
            }
            return result;
        }
    }
}
