/*
 * Serves the KDS handheld endpoints for waiter login, order query and order change. Each endpoint
 * takes a serialised KdsRequest string and returns a BaseResponse. Each endpoint validates its
 * request and then calls checkOrders or modifyOrder, which work through the KdsOrderOptionService
 * plugin and the KdsBaseService helpers. On a validation failure an endpoint jumps to its END
 * label, so one log line is written for every response, failed or not. orderOption chains both
 * helpers: it applies the change first, then returns the order list reloaded for the same waiter.
 */
using EscortService.escort.common.web.model;
using EscortService.escort.common.web.request;
using EscortService.escort.common.web.response;
using EscortService.escort.constant;
using EscortService.escort.service.kds.plugin;
using EscortService.escort.service.model.kds;
using EscortService.escort.service.model.system;
using EscortService.escort.service.pda.plugin;
using EscortService.escort.service.system;
using PosTunnel.constant;
using PosTunnel.kds.bo;
using PosTunnel.pda.bo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds
{
    public class KdsPowerOrderService
    {
        static KdsPowerOrderService()
        {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /**
 * 检查订单变化
 */
        public static List<KdsOrderBO> checkOrders(out String error, string waiterCode)
        {
            // Failures come back through error and are never thrown. data stays null if the
            // exception happens before the query returns. The table list comes from the waiter's
            // user config, whose context holds a serialised list of table ids. With no waiter
            // code, or no stored list, tableIds stays empty and every order gets the KDS config.
            error = "";
            List<KdsOrderBO> data = null;
            try
            {
                List<String> tableIds = new List<string>();
                SysConfig sysConfig = ConfigService.queryConfig(ConfigService.KDS_CONFIG);
                // 如果领台号则针对台号做过滤
                if (Assert.isNotBlank(waiterCode))
                {
                    SysConfig userConfig = ConfigService.queryConfig(ConfigService.USER_CONFIG, waiterCode);
                    if (Assert.isNotNull(userConfig) && Assert.isNotBlank(userConfig.context))
                    {
                        tableIds = ConvertUtil.toObject<List<String>>(userConfig.context);
                    }
                }
                data = KdsOrderOptionService.getInstance().queryOrders(null, out error);
                // The ?? fallback keeps the loop safe when queryOrders returns null along with an
                // error message.
                foreach (KdsOrderBO kdsOrderBO in data ?? new List<KdsOrderBO>())
                {
                    // The table filter only decides which orders get buildOrderConfig; orders on
                    // other tables stay in the returned list without it. Example: with tableIds
                    // ["A1"] and orders on A1 and B2, both orders are returned but only the A1
                    // order is configured.
                    if (!Assert.nonEmpty(tableIds) || tableIds.Contains(kdsOrderBO.tableId))
                    {
                        KdsBaseService.buildOrderConfig(kdsOrderBO, sysConfig);
                    }
                }
            }
            catch (Exception e)
            {
                error = "KDS订单查询异常";
                LogUtil.error(error, e);
            }
            return data;
        }

        /**
         * 订单修改接口
         */
        public static bool modifyOrder(KdsOrderBO orderBO, out String error)
        {
            error = "";
            bool result = false;
            try
            {
                String optionType = orderBO.optionType;
                // A blank optionType returns false and leaves error empty.
                if(Assert.isBlank(optionType))
                {
                    return result;
                }
                if (!optionType.Equals(PdaOption.OPTION_ALL_STOP))
                {   // 全部停菜，无需执行
                    result = KdsOrderOptionService.getInstance().modifyOrder(orderBO, out error);
                }
                // buildTvSound runs whenever no error was reported, including the all-stop case
                // where the plugin call was skipped.
                if (Assert.isBlank(error))
                {
                    // 构建语音通知
                    KdsBaseService.buildTvSound(orderBO);
                }
                // Past the blank check, the method returns true whenever no exception occurs, even
                // if the plugin returned false. orderOption decides success from error instead.
                result = true;
            }
            catch (Exception e)
            {
                // The exception text replaces any plugin error, and result keeps its last value.
                error = "KDS订单修改异常";
                LogUtil.error(error, e);
            }
            
            return result;
        }

        /**
        * 领台号
        */
        public static BaseResponse waiterLogin(String param)
        {
            BaseResponse response = ResponseBuilder.fail("初始化");
            try
            {
                String error = "";
                // request.waiter is converted again into a KdsWaiter so its code and password can
                // be read. A missing device or waiter stops here, before any login attempt.
                KdsRequest request = ConvertUtil.toObject<KdsRequest>(param);
                if (Assert.isBlank(request.device) || Assert.isNull(request.waiter))
                {
                    response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "参数信息不完整");
                    goto END;
                }
                KdsWaiter waiter = ConvertUtil.toObject<KdsWaiter>(request.waiter);
                if (Assert.isNull(waiter))
                {
                    response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "参数信息不正确");
                    goto END;
                }
                UserService.getInstance().login(new UserBO()
                {
                    code = waiter.waiterCode,
                    pwd = waiter.waiterPwd,
                }, out error);
                if (Assert.isNotBlank(error))
                {
                    response = ResponseBuilder.fail(error);
                    goto END;
                }
                // The waiter object, password included, becomes the success data sent back to the
                // device.
                response = ResponseBuilder.succ(waiter);
            }
            catch (Exception e)
            {
                response = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "用户登录接口异常");
                LogUtil.error("用户登录异常", e);
            }
        END:
            // The password is masked only while the response is serialised for the log, then
            // restored for the device.
            KdsWaiter loggedWaiter = response.data as KdsWaiter;
            string waiterPwd = loggedWaiter?.waiterPwd;
            if (Assert.isNotNull(loggedWaiter)) loggedWaiter.waiterPwd = "******";
            LogUtil.info("用户登录接口：" + ConvertUtil.toString(response));
            if (Assert.isNotNull(loggedWaiter)) loggedWaiter.waiterPwd = waiterPwd;
            return response;
        }

        /**
* 订单查询
*/
        public static BaseResponse orderQuery(String param)
        {
            BaseResponse response = ResponseBuilder.fail("初始化");
            try
            {
                String error = "";
                KdsRequest request = ConvertUtil.toObject<KdsRequest>(param);
                if (Assert.isBlank(request.device))
                {
                    response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "设备编码不能为空");
                    goto END;
                }
                // The waiter is optional here; without it waiterCode stays empty and checkOrders
                // configures every order.
                String waiterCode = "";
                if (Assert.nonNull(request.waiter))
                {
                    waiterCode = request.waiter.waiterCode;
                }
                List<KdsOrderBO> datas = checkOrders(out error, waiterCode);
                if (Assert.isNotBlank(error))
                {
                    response = ResponseBuilder.fail(error);
                    goto END;
                }
                response = ResponseBuilder.succ(datas);
            }
            catch (Exception e)
            {
                response = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "订单查询接口异常");
                LogUtil.error("订单查询异常", e);
            }
        END:
            LogUtil.info("订单查询接口：" + ConvertUtil.toString(response));
            return response;
        }

        /**
* 订单修改
*/
        public static BaseResponse orderOption(String param)
        {
            BaseResponse response = ResponseBuilder.fail("初始化");
            try
            {
                String error = "";
                KdsRequest request = ConvertUtil.toObject<KdsRequest>(param);
                // Device, body and waiter are all required because the change is made under the
                // waiter's code and password.
                if (Assert.isBlank(request.device) || Assert.isNull(request.body) || Assert.isNull(request.waiter))
                {
                    response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "参数信息不完整");
                    goto END;
                }
                KdsOrderBO body = ConvertUtil.toObject<KdsOrderBO>(request.body);
                if (Assert.isNull(body))
                {
                    response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "参数信息不正确");
                    goto END;
                }
                KdsWaiter waiter = ConvertUtil.toObject<KdsWaiter>(request.waiter);
                if (Assert.isNull(waiter))
                {
                    response = ResponseBuilder.fail(ResponseCode.PARAM_IS_NULL, "参数信息不正确");
                    goto END;
                }
                // 赋值领台号及密码
                body.waiterPwd = waiter.waiterPwd;
                body.waiterCode = waiter.waiterCode;
                // Only error is checked; the boolean that modifyOrder returns is not used.
                modifyOrder(body, out error);
                if (Assert.isNotBlank(error))
                {
                    response = ResponseBuilder.fail(error);
                    goto END;
                }
                // On success the response carries the orders reloaded for the same waiter after
                // the change. The error from this reload is not inspected.
                response = ResponseBuilder.succ(checkOrders(out error, waiter.waiterCode));
            }
            catch (Exception e)
            {
                response = ResponseBuilder.fail(ResponseCode.BUSINESS_ERROR, "订单修改接口异常");
                LogUtil.error("订单修改异常", e);
            }
        END:
            LogUtil.info("订单修改接口：" + ConvertUtil.toString(response));
            return response;
        }
    }
}
