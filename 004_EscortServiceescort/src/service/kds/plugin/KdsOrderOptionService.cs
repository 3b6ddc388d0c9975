/*
 * Wraps the KDS order plugin, resolved by the name KdsOrderService, in the same way
 * KdsBasicDataService wraps the basic-data plugin. queryOrders and modifyOrder never let
 * exceptions out. A missing plugin or a thrown exception becomes the out error. Both methods log
 * their input, then in finally log the error together with the result.
 */
using EscortService.escort.service.pda.plugin;
using PosTunnel.kds;
using PosTunnel.kds.bo;
using PosTunnel.kds.filter;
using System;
using System.Collections.Generic;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds.plugin
{
    public class KdsOrderOptionService : PluginBaseService
    {

        private static KdsOrderOptionService INSTANCE;

        private static IKdsOrderService service;

        static KdsOrderOptionService()
        {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public static KdsOrderOptionService getInstance()
        {
            if (Assert.isNull(INSTANCE))
            {
                INSTANCE = new KdsOrderOptionService();
            }
            string error = "";
            object obj = createInstance("KdsOrderService", out error);
            if (Assert.isNotBlank(error))
            {
                LogUtil.error(error);
            }
            else
            {
                // as yields null for an object of another type, which queryOrders and modifyOrder
                // then report as a missing instance.
                service = obj as IKdsOrderService;
            }

            return INSTANCE;
        }

        /// <summary>
        /// The callers here pass a null filter. orders stays null whenever the plugin is missing or
        /// throws.
        /// </summary>
        public List<KdsOrderBO> queryOrders(KdsOrderFilter filter, out String error)
        {
            error = "";
            List<KdsOrderBO> orders = null;
            try
            {
                LogUtil.info(string.Format("过滤参数：{0}", ConvertUtil.toString(filter)));
                if (Assert.isNotNull(service))
                {
                    orders = service.queryOrders(filter, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception e)
            {
                error = "调用接口异常";
                LogUtil.error(error, e);
            }
            finally
            {
                // The bracketed error is empty on success, so each log line shows whether the call
                // failed.
                LogUtil.info(string.Format("[{0}]订单查询结果：{1}", error, ConvertUtil.toString(orders)));
            }
            return orders;
        }

        public bool modifyOrder(KdsOrderBO orderBO, out String error)
        {
            error = "";
            bool result = false;
            try
            {
                LogUtil.info(string.Format("修改菜品参数：{0}", ConvertUtil.toString(orderBO)));
                if (Assert.isNotNull(service))
                {
                    // The plugin's own error text passes through unchanged unless an exception
                    // replaces it, and result stays false in that case.
                    result = service.modifyOrder(orderBO, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception e)
            {
                error = "调用接口异常";
                LogUtil.error(error, e);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]修改菜品结果：{1}", error, result));
            }
            return result;
        }
    }
}
