/*
 * Turns a handheld order request into calls against the remote ordering API through HttpUtil.
 * dishOrder runs a fixed chain: it verifies the waiter, looks up the table, opens it when needed,
 * loads the food cache, checks that every dish exists, and then builds and posts an OrderInfo with
 * one line per dish. cancelOrder verifies the waiter and posts the chosen detail lines in one
 * request. Each step reports failure through the shared out error string, and a non-blank error
 * after a step ends the chain. Every step must therefore leave error blank when it succeeds.
 */
using MiteDex.pda.request;
using MiteDex.pda.request.order;
using MiteDex.pda.response;
using MiteDex.pda.response.food;
using MiteDex.pda.response.order;
using MiteDex.pda.util;
using PosTunnel.pda.bo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using ToolsCommon.escort.util;

namespace MiteDex.pda.service
{
    public class DishOrderService
    {
        /// <summary>
        /// Calls LogUtil.init with this class's type before the first static member is used.
        /// </summary>
        static DishOrderService()
        {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }
       

        /// <summary>
        /// Returns the short order number on success: the last four characters of the table's
        /// saasOrderKey parsed as an integer, so a key ending in 0042 yields "42". A failed check
        /// before the post returns string.Empty. A failed post, an unsuccessful response or any
        /// exception returns null. In every failure case error holds the reason.
        /// </summary>
        public static string dishOrder(DishOrderBO orderBO, out string error)
        {
            error = "";
            try
            {
                //输入账号
                PeopleService.httpLogin(orderBO.waiterCode,orderBO.waiterPwd,out error);
                if (Assert.isNotBlank(error))
                {
                    LogUtil.error("账号验证：" + error);
                    return string.Empty;
                }

                //输入桌号验证
                var tableItem = TableHttpService.httpSearchTable(orderBO.tableId, out error);
                if (Assert.isNotBlank(error))
                {
                    LogUtil.error("餐桌验证：" + error);
                    return string.Empty;
                }

                //开台
                if (tableItem.tableStatus == 10)
                {
                    // The open-table response replaces tableItem, so the saasOrderKey and createBy
                    // used below come from the opened table.
                    tableItem = TableHttpService.httpTableOperation(tableItem.tableName, orderBO.peopleNum,  out error);
                    if (Assert.isNotBlank(error))
                    {
                        LogUtil.error("开台：" + error);
                        return string.Empty;
                    }
                }

                var tuple = FoodHttpService.httpLoadFood(out error);
                if (Assert.isNotBlank(error))
                {
                    LogUtil.error("菜品列表：" + error);
                    return string.Empty;
                }
                // The tuple's fourth item is the dictionary keyed by menu id. Both the existence
                // check and buildOrderDetail look dishes up in it, so a null tuple or null
                // dictionary is reported as an empty cache.
                if(Assert.isNull(tuple) || Assert.isNull(tuple.fourth))
                {
                    error = "菜品缓存内容为空";
                    LogUtil.error("菜品列表：" + error);
                    return string.Empty;
                }

                //检查是否存在菜品
                var dishMenus = orderBO.dishMenus;
                var errorBuilder = new StringBuilder();
                // Every dish is checked before the method gives up, so all missing names are
                // collected. error can only be blank on entry because each earlier step succeeded.
                // With missing dishes A and B, the final error is "A,B," followed by the not-found
                // text.
                foreach (var record in dishMenus)
                {
                    if (!tuple.fourth.ContainsKey(record.menuId))
                    {
                        error = "不存在";
                        errorBuilder.Append(record.menuName).Append(",");
                    }
                }
                if (Assert.isNotBlank(error))
                {
                    error = errorBuilder.Append(error).ToString();
                    LogUtil.error("菜品检查：" + error);
                    return string.Empty;
                }

                // Both the trace id and the batch number use the handheld's serial. Because
                // traceID is set, HttpUtil.post keeps it and does not generate a GUID.
                var request = new OrderRequest()
                {
                    actionType = "LD",
                    traceID = orderBO.serial,
                    submitBatchNo = orderBO.serial,
                };

                var orderInfo = buildOrderInfo(orderBO, tableItem);

                var foodDetails = buildOrderDetail(orderBO, tuple.fourth);
                orderInfo.foodLst = foodDetails;

                request.orderJson = orderInfo;

                // If the post fails, post has already set error, and the method falls through to
                // return null.
                var result = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.ORDER), request, out error);
                if (Assert.isBlank(error))
                {
                    var response = ConvertUtil.toObject<BaseResponse<OrderData>>(result);
                    // The response counts as success only when the success flag is true and the
                    // code equals ResponseCode.SUCCESS. Otherwise the API's msg becomes the error.
                    if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                    {
                        string saasOrderNo = tableItem.saasOrderKey;
                        if (Assert.isNotBlank(saasOrderNo))
                        {
                            return Int32.Parse(saasOrderNo.Substring(saasOrderNo.Length-4)).ToString();
                        }
                        else
                        {
                            error = "未返回发送结果，请查看收银系统";
                        }

                    }
                    else
                    {
                        error = response.msg;
                    }
                }
            }
            catch (Exception e)
            {
                error = "点菜业务异常";
                LogUtil.error("点菜业务异常", e);
            }
            return null;
        }



        /// <summary>
        /// Builds the order header from the table record. The whole-order remark is the description
        /// followed by each total note name and a semicolon. For example, description "less salt"
        /// with notes X and Y gives "less saltX;Y;", and a null description with the same notes
        /// gives "X;Y;". With a null description and no notes the remark stays null and is sent as
        /// an empty string.
        /// </summary>
        private static OrderInfo buildOrderInfo(DishOrderBO orderBO, response.table.TableItem tableItem)
        {

            string saasOrderNo = tableItem.saasOrderKey;
            // This is the same last-four-digit number that dishOrder returns. A key shorter than
            // four characters makes Substring throw, and dishOrder's catch turns that into its
            // generic error.
            saasOrderNo = Int32.Parse(saasOrderNo.Substring(saasOrderNo.Length - 4)).ToString();

            List<AnnotateBO> list = orderBO.totalNotes;
            string tasteStr = orderBO.description;
            if (Assert.isNotNull(list))
            {
                foreach (var record in list)
                {
                    tasteStr = $"{tasteStr}{record.name};";
                }
            }

            // Apart from the key, number, remark, table name, party size, creator and the current
            // date and time, every field is a fixed value sent with each order.
            var orderInfo = new request.order.OrderInfo()
            {
                saasOrderKey = tableItem.saasOrderKey,
                bizModel = 0,
                allFoodRemark = Assert.isNotNull(tasteStr) ? tasteStr : "",
                saasOrderNo = saasOrderNo,
                tableName = tableItem.tableName,
                timeNameStart = "",
                deliveryTime = 0,
                channelKey = "100_pos",
                channelName = "POS点餐",
                orderSubType = 0,
                person = orderBO.peopleNum,
                createBy = tableItem.createBy,
                startTime = DateUtil.getNowDateShortTime(),
                reportDate = DateUtil.getNowShortDate(),
                userSex = "0",
                staffMealFlag = 0,
                crmChannelID = 0,
                isRetail = 0,
                submitDataRange = 1
            };

            return orderInfo;
        }

        /// <summary>
        /// Builds one FoodDetail per ordered dish. Each dish is looked up by menu id in the food
        /// cache, which dishOrder's check guarantees contains it. The unit used is the last of the
        /// item's units whose name equals the ordered unit, and its unitKey and vipPrice are sent.
        /// </summary>
        private static List<request.order.FoodDetail> buildOrderDetail(DishOrderBO orderBO, Dictionary<string, FoodItem> foodItems)
        {
            var foodDetails = new List<request.order.FoodDetail>();
            foreach (var record in orderBO.dishMenus)
            {
                var foodItem = foodItems[record.menuId];

                FoodUnit foodUnit = null;
                foreach (var unit in foodItem.units)
                {
                    if (unit.unit.Equals(record.unit))
                    {
                        foodUnit = unit;
                    }
                }
                // The dish's own notes are grouped by annotateTypeId: id 30 is collected under the
                // 口味 label and id 20 under the 做法 label, and any other type is dropped. The 口味
                // section comes first, so a type 30 note "spicy" and a type 20 note "fried" give
                // "口味:spicy;做法:fried;".
                var foodNotes = record.menuNotes;
                string notesStr = "";

                if (Assert.isNotNull(foodNotes))
                {
                    string wei = "";
                    string zuo = "";
                    foreach (var foodNote in foodNotes)
                    {
                        if (foodNote.annotateTypeId.Equals("20"))
                        {
                            zuo = $"{zuo}{foodNote.name};";
                        }
                        else if (foodNote.annotateTypeId.Equals("30"))
                        {
                            wei = $"{wei}{foodNote.name};";
                        }
                    }
                    if (Assert.isNotBlank(wei))
                    {
                        notesStr = $"{notesStr}口味:{wei}";
                    }
                    if (Assert.isNotBlank(zuo))
                    {
                        notesStr = $"{notesStr}做法:{zuo}";
                    }
                }



                // Category notes go through the same grouping and are appended after the dish's
                // own notes. The remark can therefore hold two sections with the same label: a
                // dish note a and a category note b, both of type 30, give "口味:a;口味:b;".
                var cateNotes = record.cateNotes;
                if(cateNotes != null && cateNotes.Count > 0)
                {
                    string wei = "";
                    string zuo = "";
                    foreach (var foodNote in cateNotes)
                    {
                        if (foodNote.annotateTypeId.Equals("20"))
                        {
                            zuo = $"{zuo}{foodNote.name};";
                        }
                        else if (foodNote.annotateTypeId.Equals("30"))
                        {
                            wei = $"{wei}{foodNote.name};";
                        }
                    }
                    if (Assert.isNotBlank(wei))
                    {
                        notesStr = $"{notesStr}口味:{wei}";
                    }
                    if (Assert.isNotBlank(zuo))
                    {
                        notesStr = $"{notesStr}做法:{zuo}";
                    }
                }

                // Each line gets a fresh GUID as its itemKey, and the promotion and set-meal
                // fields are fixed defaults. sumAmount is quantity times price passed through
                // ConvertUtil.format, so quantity 2 at price 12.5 gives ConvertUtil.format(25).
                var foodDetail = new request.order.FoodDetail()
                {
                    itemKey = Guid.NewGuid().ToString(),
                    itemType = 0,
                    isBatching = "0",
                    foodKey = foodItem.foodKey,
                    foodName = record.menuName,
                    foodNumber = record.quantity,
                    foodSendNumber = "0",
                    foodCategoryName = foodItem.foodCategoryName,
                    unit = record.unit,
                    unitKey = foodUnit.unitKey,
                    foodProPrice = record.price,
                    foodPayPrice = record.price,
                    foodVipPrice = foodUnit.vipPrice,
                    foodRemark = notesStr,
                    sumAmount = ConvertUtil.format(record.quantity * record.price),

                    isSetFood =0,
                    isSFDetail ="0",
                    isTempFood =0,
                    foodDiscountRate ="10",
                    isNeedConfirmFoodNumber =0,
                    makingMethodIsMultiple =1,
                    makeStatus =1,
                    foodSubType ="堂食",
                    isCombinedFood=0,
                    promotionID ="",
                    vipPromotionID="",
                    promotionIDLst="",
                    batchingFoodTagIDs="-1",
                    batchingFoodTagID="-1",
                    promotionCode="",
                    foodBarCode="",
                    takeMoney="",
            };

                foodDetails.Add(foodDetail);
            }
            return foodDetails;
        }

        /// <summary>
        /// Returns true only when the API reports the success flag together with the success code.
        /// A failed login, a transport error, an unsuccessful response or an exception all return
        /// false with error set.
        /// </summary>
        public static bool cancelOrder(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            try
            {
                //输入账号
                PeopleService.httpLogin(orderInfo.waiterCode, orderInfo.waiterPwd, out error);
                if (Assert.isNotBlank(error))
                {
                    LogUtil.error("账号验证：" + error);
                    return false;
                }

                // Each detail becomes one OptionItem. It carries the detail id as itemKey and
                // optionNum as foodNumber, and all items are sent under the order's key in one
                // request.
                List<OptionItem> list = new List<OptionItem>();
                foreach (var record in orderInfo.details)
                {
                    list.Add(new OptionItem()
                    {
                        itemKey = record.detailId,
                        foodCode = record.menuId,
                        foodName = record.menuName,
                        foodNumber = record.optionNum,
                        remark = record.optionRemark,
                    });
                }

                
                // Action type TC is posted to the foodOperation endpoint. traceID is left unset,
                // so post assigns a new GUID.
                var request = new OptionRequest()
                {
                    actionType = "TC",
                    foodLst = list,
                    saasOrderKey = orderInfo.orderId,
                };
                var result = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.CANCEL_ORDER), request, out error);
                if (Assert.isBlank(error))
                {
                    var response = ConvertUtil.toObject<BaseResponse<OrderData>>(result);
                    if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                    {
                        return true;
                    }
                    else
                    {
                        error = response.msg;
                    }
                }
            }
            catch (Exception e)
            {
                error = "退菜业务异常";
                LogUtil.error("退菜业务异常", e);
            }
            return false;
        }

        public static bool modifyOrder(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            try
            {
                error = "暂不支持，正在开发中";

            }
            catch (Exception e)
            {
                LogUtil.error("修改订单业务异常", e);
            }
            return false;
        }
    }
}
