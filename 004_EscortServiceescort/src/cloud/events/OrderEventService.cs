/*
 * Uploads finished PDA orders to the cloud server and marks them as sent. On a background thread,
 * executeTask loads the orders in DONE status and buildOrder turns each into an OrderBO with line
 * items and a computed amount. After a SUCCESS reply every loaded id is moved to ONLINE. The lock
 * runs one pass at a time, and a trigger arriving during a run returns at once because of
 * checkRunning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EscortService.escort.cloud.bo;
using EscortService.escort.common.thread;
using EscortService.escort.common.web.request;
using EscortService.escort.common.web.response;
using EscortService.escort.constant;
using EscortService.escort.service.pda;
using EscortService.escort.service.model.pda;
using EscortService.escort.util;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;
using OrderInfoBO = EscortService.escort.cloud.bo.OrderInfoBO;

namespace EscortService.escort.cloud.events {
    public class OrderEventService {
        private static object thisLock = new object();
        private static bool checkRunning = false;

        static OrderEventService() {
            LogUtil.init(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public static void execute(string trigger) {
            ThreadFactory.addThread((obj) => {
                if (checkRunning) {
                    LogUtil.info("任务执行中...");
                    return;
                }
                lock (thisLock) {
                    checkRunning = true;
                    executeTask();
                    checkRunning = false;
                }
            });
        }

        private static void executeTask() {
            string error = "";
            try {
                BaseRequest request = new BaseRequest();
                // An empty result skips the post entirely, so nothing is sent when no order is
                // waiting.
                List<PdaOrder> list = PdaOrderService.syncQuery(OrderStatus.DONE);
                if (Assert.nonEmpty(list)) {
                    request.body = buildOrder(list);
                    string json = HttpUtil.getInstance().syncPost(OnlineUrl.STORE_ORDER, request, out error);
                    if (Assert.isNotBlank(error)) {
                        LogUtil.info(error);
                        // On a transport error the orders stay in DONE and are sent again on a
                        // later run.
                        return;
                    }
                    BaseResponse resp = ConvertUtil.toObject<BaseResponse>(json);
                    LogUtil.info("订单处理结果：" + ConvertUtil.toString(resp));
                    if (Assert.isNotNull(resp) && resp.code == ResponseCode.SUCCESS) {
                        // Ids come from the whole loaded list, so orders that buildOrder skipped
                        // for a blank orderId are marked ONLINE too. Distinct drops repeated ids.
                        List<int> idList = (from it in list
                                            select it.id).Distinct().ToList();
                        if (Assert.nonEmpty(idList)) {
                            PdaOrderService.update(idList, OrderStatus.ONLINE);
                        }
                    }
                }
            } catch (Exception e) {
                LogUtil.error("订单处理异常", e);
            }
        }

        private static List<OrderBO> buildOrder(List<PdaOrder> list) {
            List<OrderBO> result = new List<OrderBO>();
            foreach (PdaOrder po in list) {
                if (Assert.isBlank(po.orderId)) {
                    continue;
                }
                OrderBO order = new OrderBO() {
                    serial = po.serial,
                    orderId = po.orderId,
                    tableId = po.tableId,
                    peopleNum = po.peopleNum,
                    createTime = po.createTime,
                    orderTime = po.updateTime,
                    remark = po.remark
                };
                buildOrderInfo(order, po.content);
                result.Add(order);
            }
            return result;
        }

        private static void buildOrderInfo(OrderBO orderBO, string data) {
            List<OrderInfoBO> result = new List<OrderInfoBO>();
            // content is converted to a DishOrderBO. If its dishMenus is null, the loop throws and
            // executeTask's catch abandons the whole batch, leaving every order in DONE.
            DishOrderBO dish = ConvertUtil.toObject<DishOrderBO>(data);
            List<DishMenuBO> dmList = dish.dishMenus;
            decimal amount = 0;
            foreach (DishMenuBO dm in dmList) {
                OrderInfoBO info = new OrderInfoBO() {
                    menuId = dm.menuId,
                    menuName = dm.menuName,
                    price = dm.price,
                    quantity = dm.quantity,
                    unit = dm.unit
                };
                decimal noteAmount = calcNoteAmount(orderBO.peopleNum, dm);    //备注金额
                decimal dmAmount = ConvertUtil.format(dm.quantity * dm.price);   //内容金额
                // Example: quantity 2 at price 10, with 3 people and one type 3 note of value 1.5,
                // adds 20 plus 9, so 29, before any adjustment by ConvertUtil.format.
                amount += dmAmount + noteAmount;
                result.Add(info);
            }
            orderBO.data = result;
            orderBO.amount = amount;
        }

        /// <summary>
        /// Each note's value is multiplied by a count chosen from its type. Type 0 uses 1, type 2
        /// uses the number of people, type 3 uses dish quantity times people, and type 4 uses the
        /// dish price. Any other type keeps the dish quantity.
        /// </summary>
        private static decimal calcNoteAmount(int peopleNum, DishMenuBO menu) {
            decimal result = 0;
            List<AnnotateBO> noteList = menu.menuNotes;
            // A dish without notes adds nothing.
            if (Assert.isNotNull(noteList)) {
                foreach (AnnotateBO note in noteList) {
                    decimal qty = menu.quantity;
                    int nType = 0;
                    // A type that does not parse as an integer leaves nType at 0, so that note is
                    // charged once.
                    int.TryParse(note.type, out nType);
                    if (nType == 0) {
                        qty = 1;
                    } else if (nType == 2) {
                        qty = peopleNum;
                    } else if (nType == 3) {
                        qty = ConvertUtil.format(qty * peopleNum);
                    } else if (nType == 4) {
                        qty = menu.price;
                    }
                    result += ConvertUtil.format(qty * note.value);
                }
            }
            return result;
        }
    }
}
