/*
 * Builds the order lists shown on TV kitchen screens. buildModel joins valid categories, their
 * notch and TV devices into a map from category code to device codes. checkDataChange then loads
 * all orders, applies the KDS config to each, and uses buildGroupDetail to split each order's
 * dishes by device. The result maps a device code to the orders that have at least one dish for
 * that screen; each order copy holds only that screen's dishes. A configuration problem found by
 * buildModel comes back through error with an empty map.
 */
using EscortService.escort.constant;
using EscortService.escort.service.kds.local;
using EscortService.escort.service.kds.plugin;
using EscortService.escort.service.model.kds;
using EscortService.escort.service.model.system;
using EscortService.escort.service.system;
using PosTunnel.kds.bo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds
{
    public class KdsTvOrderService
    {
        static KdsTvOrderService()
        {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /**
* 检查订单变化
*/
        public static Dictionary<String, List<KdsOrderBO>> checkDataChange(out String error)
        {
            error = "";
            Dictionary<String, List<KdsOrderBO>> data = new Dictionary<String, List<KdsOrderBO>>();
            try
            {
                // 查询菜品数据
                Dictionary<String, KdsModel> models = buildModel(out error);
                // If buildModel reports an error, orders are never queried; error keeps its
                // message and the map stays empty.
                if (!Assert.isNotBlank(error))
                {
                    // queryOrders overwrites error, so a query failure is also passed back to the
                    // caller.
                    List<KdsOrderBO> orders = KdsOrderOptionService.getInstance().queryOrders(null, out error);
                    if (!Assert.isEmpty(orders))
                    {
                        SysConfig sysConfig = ConfigService.queryConfig(ConfigService.KDS_CONFIG);
                        foreach (KdsOrderBO order in orders)
                        {
                            KdsBaseService.buildOrderConfig(order, sysConfig);
                            if (!Assert.isEmpty(order.details))
                            {
                                // Example: take dishes A (category 1) and B (category 2), where
                                // category 1 goes to screens T1 and T2 and category 2 goes to T2.
                                // The groups are T1: [A] and T2: [A, B].
                                Dictionary<String, List<KdsDetailBO>> groups = buildGroupDetail(order, models);
                                if (!Assert.isEmpty(groups))
                                {
                                    List<KdsOrderBO> perOrderList = new List<KdsOrderBO>();
                                    foreach (KeyValuePair<String, List<KdsDetailBO>> kv in groups)
                                    {
                                        if (!Assert.isEmpty(kv.Value))
                                        {
                                            String deviceCode = kv.Key;
                                            if (Assert.isEmpty(data) || !data.ContainsKey(deviceCode))
                                            {
                                                perOrderList = new List<KdsOrderBO>();
                                            }
                                            else
                                            {
                                                perOrderList = data[deviceCode];
                                            }
                                            // Each screen gets its own copy with its own dishes.
                                            KdsOrderBO screenOrder = ConvertUtil.toObject<KdsOrderBO>(ConvertUtil.toString(order));
                                            screenOrder.details = kv.Value;
                                            perOrderList.Add(screenOrder);
                                            data[deviceCode] = perOrderList;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                LogUtil.info("整合KDS订单结束");
            }
            catch (Exception e)
            {
                error = "整合KDS订单展示异常";
                LogUtil.error(error, e);
            }
            return data;
        }

        /// <summary>
        /// Groups an order's dishes by device code. A dish is skipped when its category has no
        /// model or its outTag is set. When a category is bound to several devices, the same dish
        /// object goes into each of their lists. detail.categoryId is looked up against the model
        /// keys, which are category codes.
        /// </summary>
        private static Dictionary<String, List<KdsDetailBO>> buildGroupDetail(KdsOrderBO order, Dictionary<String, KdsModel> models)
        {
            Dictionary<String, List<KdsDetailBO>> data = new Dictionary<string, List<KdsDetailBO>>();
            foreach (KdsDetailBO detail in order.details)
            {
                String cateId = detail.categoryId;
                if (models.ContainsKey(cateId) && !detail.outTag)
                {
                    List<String> deviceCodes = models[cateId].deviceCodes;
                    foreach (String dc in deviceCodes)
                    {
                        List<KdsDetailBO> perDetail = null;
                        if (Assert.isEmpty(data) || !data.ContainsKey(dc))
                        {
                            perDetail = new List<KdsDetailBO>();
                        }
                        else
                        {
                            perDetail = data[dc];
                        }
                        perDetail.Add(detail);
                        data[dc] = perDetail;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Resolves each valid category to TV device codes through its notch. category.notchId
        /// selects a notch, whose devices field is a serialised list of device ids, and each id is
        /// mapped to a device code. Example: notch 3 has devices [1,2], device 1 has code T1, and
        /// device 2 is not among the TV devices; a category on notch 3 gets [T1].
        /// </summary>
        private static Dictionary<String, KdsModel> buildModel(out String error)
        {
            error = "";
            Dictionary<String, KdsModel> data = new Dictionary<String, KdsModel>();
            try
            {
                List<KdsDevice> devices = KdsDeviceService.query(SoftType.TV().code);
                List<KdsNotch> notches = KdsNotchService.queryValid();
                List<KdsCategory> cates = KdsCategoryService.queryValid();
                if (Assert.isEmpty(cates) || Assert.isEmpty(notches) || Assert.isEmpty(devices))
                {
                    error = "KDS基础配置信息不完整";
                    return data;
                }
                // Notch ids are turned into strings because category.notchId is a string.
                // Duplicate notch or device ids would make ToDictionary throw, and the catch turns
                // that into an error.
                Dictionary<String, KdsNotch> notchMap = notches.ToDictionary(it => string.Format("{0}", it.id), en => en);
                Dictionary<int, KdsDevice> deviceMap = devices.ToDictionary(it => it.id, en => en);
                foreach (KdsCategory cate in cates)
                {
                    String cateCode = cate.code;
                    String notchId = cate.notchId;
                    if (!Assert.isBlank(notchId) && notchMap.ContainsKey(notchId))
                    {
                        KdsNotch notch = notchMap[notchId];
                        if (!Assert.isBlank(notch.devices))
                        {
                            List<int> vDevices = ConvertUtil.toObject<List<int>>(notch.devices);
                            if (!Assert.isEmpty(vDevices))
                            {
                                List<String> deviceCodes = new List<string>();
                                foreach (int device in vDevices)
                                {
                                    // Unknown ids and devices without a code are skipped. A
                                    // category can still be added with an empty device list, in
                                    // which case buildGroupDetail sends its dishes to no screen.
                                    if (deviceMap.ContainsKey(device))
                                    {
                                        KdsDevice vDevice = deviceMap[device];
                                        if (!Assert.isNull(vDevice) && !Assert.isBlank(vDevice.code))
                                        {
                                            deviceCodes.Add(vDevice.code);
                                        }
                                    }
                                }
                                data[cateCode] = new KdsModel()
                                {
                                    cateId = cateCode,
                                    deviceCodes = deviceCodes,
                                    autoRemind = notch.autoRemind
                                };
                            }
                        }
                    }
                }
                // Empty here means no category reached a notch with a device list, even though all
                // three sources had rows.
                if (Assert.isEmpty(data))
                {
                    error = "KDS订单基础配置为空";
                }
            }
            catch (Exception e)
            {
                error = "整合KDS订单基础配置异常";
                LogUtil.error(error, e);
            }
            return data;
        }
    }
}
