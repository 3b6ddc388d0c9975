/*
 * Keeps the local shop record in step with the cloud authorization service. reStoreShop asks the
 * server for the shop bound to this install and writes it locally. empower sends a local SysShop
 * with its module quotas for authorization and saves it once the server accepts. In both
 * directions the phone number and module list are copied by hand, because ShopBO uses contactPhone
 * and empowerData where SysShop uses telphone and moduleData.
 */
using EscortService.escort.cloud.bo;
using EscortService.escort.common.web.request;
using EscortService.escort.common.web.response;
using EscortService.escort.constant;
using EscortService.escort.service.model.system;
using EscortService.escort.util;
using EscortService.escort.service.system;
using System;
using System.Collections.Generic;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.cloud {
    public class StoreService {
        static StoreService() {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 更换门店
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static void reStoreShop(out string error) {
            // No body is set, so only what a default BaseRequest carries is sent.
            BaseRequest request = new BaseRequest();
            error = "";
            try {
                string json = HttpUtil.getInstance().syncPost(OnlineUrl.STORE_RESET, request, out error);
                if (Assert.isNotBlank(error)) {
                    return;
                }
                BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                LogUtil.info("门店授权结果：" + ConvertUtil.toString(resp));
                if (resp == null) {
                    error = "服务器未返回结果";
                } else if (resp.code != ResponseCode.SUCCESS) {
                    error = resp.message;
                    if (Assert.isBlank(error)) {
                        error = resp.msg;
                    }
                } else {
                    ShopBO shopBO = ConvertUtil.toObject<ShopBO>(resp.data);
                    // Fields sharing a name are copied by converting the ShopBO into a SysShop;
                    // the phone number and module list are filled in below.
                    SysShop shop = ConvertUtil.toObject<SysShop>(shopBO);
                    shop.telphone = shopBO.contactPhone;
                    List<SysShopModule> moduleData = new List<SysShopModule>();
                    // When the server sends no authorization list, the shop is saved with an empty
                    // module list rather than null.
                    if (Assert.isNotNull(shopBO.empowerData)) {
                        foreach (EmpowerBO empowerBO in shopBO.empowerData) {
                            moduleData.Add(new SysShopModule() { code = empowerBO.moduleCode, num = empowerBO.num });
                        }
                    }
                    shop.moduleData = moduleData;
                    // Only a successful reply reaches the local save, so a failed reset leaves the
                    // stored shop as it was.
                    ShopService.saveOrUpdate(shop);
                }
            } catch (Exception e) {
                error = "门店还原异常" + e.Message;
                LogUtil.error("门店还原异常", e);
            }
        }

        /// <summary>
        /// 门店授权
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public static ShopBO empower (SysShop shop, out string error) {
            error = "";
            try {
                // The outgoing ShopBO is made by converting the SysShop's same-named fields;
                // telphone and moduleData need the explicit mapping that follows.
                ShopBO param = ConvertUtil.toObject<ShopBO>(shop);
                param.contactPhone = shop.telphone;
                List<EmpowerBO> empowerData = new List<EmpowerBO>();
                // Each module maps to one EmpowerBO, so module code M1 with num 3 is sent as
                // moduleCode M1, num 3. A null moduleData sends an empty list.
                if (Assert.isNotNull(shop.moduleData)) {
                    foreach (SysShopModule module in shop.moduleData) {
                        empowerData.Add(new EmpowerBO() { moduleCode = module.code, num = module.num });
                    }
                }
                param.empowerData = empowerData;
                BaseRequest request = new BaseRequest() { body = param };
                string json = HttpUtil.getInstance().syncPost(OnlineUrl.STORE_EMPOWER, request, out error);
                if (Assert.isNotBlank(error)) {
                    return null;
                }
                BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                LogUtil.info("门店授权结果：" + ConvertUtil.toString(resp));
                if (resp == null) {
                    error = "服务器未返回结果";
                    return null;
                } else if (resp.code != ResponseCode.SUCCESS) {
                    error = resp.message;
                    if (Assert.isBlank(error)) {
                        error = resp.msg;
                    }
                    return null;
                }
                ShopBO shopBO = ConvertUtil.toObject<ShopBO>(resp.data);
                // The shop passed in, not the server's reply, is what gets saved, and only after
                // the server returned SUCCESS.
                ShopService.saveOrUpdate(shop);
                return ConvertUtil.toObject<ShopBO>(resp.data);
            } catch (Exception e) {
                error = "门店授权异常" + e.Message;
                LogUtil.error("门店授权异常", e);
            }
            return null;
        }
    }
}
