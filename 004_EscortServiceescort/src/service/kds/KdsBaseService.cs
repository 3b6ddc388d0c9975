/*
 * Turns kitchen display order data into display state and voice announcements. buildTvSound maps
 * an option type to a spoken message and a display option code, saves that code as a KdsOptionTask
 * and broadcasts the message to TV clients. buildOrderConfig reads warning thresholds from a
 * SysConfig, computes the elapsed time and time left for the order, then calls buildOrderStatus.
 * buildOrderStatus picks a warning status from the time left and the order's newest option task,
 * then calls checkAppendMenu. checkAppendMenu marks dishes added late and records a key in the
 * static playSoundDict, which buildOrderConfig then uses to announce each new key once.
 */
using EscortService.escort.common.socket;
using EscortService.escort.common.socket.response;
using EscortService.escort.common.socket.service;
using EscortService.escort.constant;
using EscortService.escort.service.kds.local;
using EscortService.escort.service.model.kds;
using EscortService.escort.service.model.system;
using PosTunnel.constant;
using PosTunnel.kds.bo;
using System;
using System.Collections.Generic;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds
{
    public class KdsBaseService
    {
        /// <summary>
        /// Announces an option only when its type matches one of the six checked values; any other
        /// type saves nothing and plays nothing.
        /// </summary>
        public static void buildTvSound(KdsOrderBO orderBO)
        {
            string message;
            string optionType = orderBO.optionType;
            // A blank option type ends the call before any task is saved or sound is played.
            if (Assert.isBlank(optionType))
            {
                return;
            }
            message = "";
            int menuOption = KdsOptionType.OPTION_DEF;
            // Dish start and whole-order start both map to OPTION_RUSH, and dish rush and
            // whole-order rush both map to OPTION_TAG, so buildOrderStatus later treats each pair
            // alike.
            if (optionType.Equals(PdaOption.OPTION_RUSH0))
            {
                message = "菜品起菜";
                menuOption = KdsOptionType.OPTION_RUSH;
            }
            else if (optionType.Equals(PdaOption.OPTION_ALL_RUSH0))
            {
                message = "全单起菜";
                menuOption = KdsOptionType.OPTION_RUSH;
            } 
            else if (optionType.Equals(PdaOption.OPTION_RUSH1))
            {
                message = "菜品加急";
                menuOption = KdsOptionType.OPTION_TAG;
            }
            else if (optionType.Equals(PdaOption.OPTION_ALL_RUSH1))
            {
                message = "全单加急";
                menuOption = KdsOptionType.OPTION_TAG;
            }
            else if (optionType.Equals(PdaOption.OPTION_ALL_STOP))
            {
                message = "菜品暂停";
                menuOption = KdsOptionType.OPTION_STOP;
            }
            else if (optionType.Equals(PdaOption.OPTION_ALL_TAG)) 
            {
                message = "菜品已上齐";
                menuOption = KdsOptionType.OPTION_ALL_RUSH;
            }
            // An empty message here means no branch matched.
            if (Assert.isBlank(message))
            {
                return;
            }
            // The task is saved before the sound so that the next buildOrderStatus call, which
            // reads the newest task for this order, already sees the new option.
            KdsOptionTaskService.saveOrModify(new KdsOptionTask() { orderId = orderBO.orderId, tableId = orderBO.tableId, optionType = menuOption });
            playSound(orderBO.tableName, message);
        }

        private static void playSound(string tableName, string message)
        {
            // For table "A3" and message "菜品加急" the text sent is "【A3】菜品加急".
            string soundMsg = string.Format("【{0}】{1}", tableName, message);
            MessageService.distribute(new WsResponse() { cmd = WsConstant.CMD_SOUND, type = WsConstant.TYPE_TV, message = soundMsg });
        }

        /// <summary>
        /// Shared by all orders and calls: a key of the form "{orderId}append{count}" maps to false
        /// until it has been announced, then to true.
        /// </summary>
        private static Dictionary<string, bool> playSoundDict = new Dictionary<string, bool>();

        /// <summary>
        /// Defaults are 30, 10 and 5 minutes, kept where a setting is blank or not a number.
        /// </summary>
        public static void buildOrderConfig(KdsOrderBO order, SysConfig sysConfig)
        {
            int orderMakeTime = 30, orderPreMinutes = 10, orderWarnMinutes = 5, value;
            if (Assert.isNotNull(sysConfig) && Assert.isNotBlank(sysConfig.context))
            {
                KdsConfig config = ConvertUtil.toObject<KdsConfig>(sysConfig.context);
                // A tableType of 2 reads the Box settings, and any other type reads the plain
                // ones; each value is parsed on its own, so one bad setting keeps only its own
                // default.
                if (order.tableType == 2)
                {
                    orderPreMinutes = int.TryParse(config.preWarnBox, out value) ? value : orderPreMinutes;
                    orderWarnMinutes = int.TryParse(config.tryWarnBox, out value) ? value : orderWarnMinutes;
                    orderMakeTime = int.TryParse(config.makeTimeBox, out value) ? value : orderMakeTime;
                } else
                {
                    orderPreMinutes = int.TryParse(config.preWarn, out value) ? value : orderPreMinutes;
                    orderWarnMinutes = int.TryParse(config.tryWarn, out value) ? value : orderWarnMinutes;
                    orderMakeTime = int.TryParse(config.makeTime, out value) ? value : orderMakeTime;
                }
            }
            order.preWarn = orderPreMinutes;
            order.tryWarn = orderWarnMinutes;
            order.makeTime = orderMakeTime;
            // Worked example: dishTime 12:00, now 12:25, makeTime 30 gives a 25-minute elapsed
            // span, countDown 25, countDownTime "00:25" and diffMinutes 5, which is the time left
            // until 12:30.
            DateTime now = DateTime.Now, dishDate = DateUtil.convertDate(order.dishTime);
            TimeSpan nowSpan = new TimeSpan(now.Ticks);
            TimeSpan dishSpan = new TimeSpan(dishDate.Ticks);
            // Duration makes the elapsed span positive even if dishTime is in the future;
            // countDownTime shows only the Hours component, so 25 hours elapsed shows as "01:00".
            TimeSpan diffSpan = nowSpan.Subtract(dishSpan).Duration();
            TimeSpan warnSpan = new TimeSpan(dishDate.AddMinutes(order.makeTime).Ticks);
            // The cast truncates toward zero, so 0.6 minutes left becomes 0 and counts as overdue
            // in buildOrderStatus.
            int diffMinutes = (int)warnSpan.Subtract(nowSpan).TotalMinutes;
            order.countDown = (int)nowSpan.Subtract(dishSpan).TotalMinutes;
            order.countDownTime = string.Format("{0}:{1}", diffSpan.Hours.ToString("D2"), diffSpan.Minutes.ToString("D2"));
            // describe must not be null, or Trim throws.
            order.describe = order.describe.Trim();
            // This runs before the appendMenu check because checkAppendMenu, called from
            // buildOrderStatus, is what sets appendMenu and adds the keys announced below.
            buildOrderStatus(order, diffMinutes);
            if (order.appendMenu > 0)
            {
                // 追加菜品播放语音
                foreach (KeyValuePair<string, bool> item in new List<KeyValuePair<string, bool>>(playSoundDict))
                {
                    if (item.Value == false)
                    {
                        playSound(order.tableName, "追加菜品");
                        playSoundDict[item.Key] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Precedence, lowest to highest: the time-based status, then the table status, then the
        /// newest option task, then DONE from checkAppendMenu. With preWarn 10, 5 minutes left
        /// gives CUI, 15 gives DEFAULT_, and 0 or less gives CHAO.
        /// </summary>
        private static void buildOrderStatus(KdsOrderBO order, int diffMinutes)
        {
            int orderStatus = WarnStatus.DEFAULT_;
            if (diffMinutes <= 0)
            {
                orderStatus = WarnStatus.CHAO;
            } else if (diffMinutes <= order.preWarn)
            {
                orderStatus = WarnStatus.CUI;
            }
            int menuOption = KdsOptionType.OPTION_DEF;
            KdsOptionTask task = KdsOptionTaskService.queryDescFirst(order.orderId);
            if (Assert.isNotNull(task))
            {
                menuOption = task.optionType;
            }
            // An option task of type TAG, RUSH or STOP replaces the time-based status.
            if (menuOption == KdsOptionType.OPTION_TAG)
            {
                orderStatus = WarnStatus.CUI;
            } else if (menuOption == KdsOptionType.OPTION_RUSH)
            {
                orderStatus = WarnStatus.QI;
            } else if (menuOption == KdsOptionType.OPTION_STOP)
            {
                orderStatus = WarnStatus.STOP;
            } else if (Assert.isNotBlank(order.tableStatus) && order.tableStatus.Contains("P"))
            {
                orderStatus = WarnStatus.DENG;
            }
            order.orderStatus = orderStatus;
            checkAppendMenu(order);
        }

        /// <summary>
        /// A detail counts as appended when it is not out and its dishTime is more than half of
        /// makeTime after the order's dishTime. Example: makeTime 30 gives stuffTime 15, so a
        /// detail at 12:16 on a 12:00 order counts, while one at 12:15 does not.
        /// </summary>
        private static void checkAppendMenu(KdsOrderBO order)
        {
            int appendNum = 0;
            // Integer division, so a makeTime of 5 gives 2.
            int stuffTime = order.makeTime / 2;
            List<KdsDetailBO> details = order.details;
            bool abled = true;
            TimeSpan dishSpan = new TimeSpan(DateUtil.convertDate(order.dishTime).Ticks);
            if (Assert.nonEmpty(details))
            {
                foreach (KdsDetailBO detail in details)
                {
                    // remark is overwritten only when describe has text; otherwise it keeps its
                    // old value.
                    if (Assert.isNotBlank(detail.describe))
                    {
                        detail.remark = detail.describe.Trim();
                    }
                    // Any detail that is not out and has a dishTime keeps the order from being
                    // marked DONE.
                    if (detail.outTag == false && !Assert.isBlank(detail.dishTime))
                    {
                        abled = false;
                        TimeSpan detailSpan = new TimeSpan(DateUtil.convertDate(detail.dishTime).Ticks);
                        int diffTime = (int)detailSpan.Subtract(dishSpan).TotalMinutes;
                        if (diffTime > stuffTime)
                        {
                            order.appendMenu = 1;
                            appendNum++;
                        }
                    }
                }
            }
            // With no such detail, including an empty or null list, the order is DONE, overriding
            // any status set before.
            if (abled)
            {
                order.orderStatus = WarnStatus.DONE;
            }
            if (appendNum > 0)
            {
                // The count is part of the key, so a later call that finds more appended dishes
                // adds a new key and triggers a new announcement, while the same count is
                // announced only once.
                string key = string.Format("{0}append{1}", order.orderId, appendNum);
                if (!playSoundDict.ContainsKey(key))
                {
                    playSoundDict[key] = false;
                }
            }
        }
    }
}
