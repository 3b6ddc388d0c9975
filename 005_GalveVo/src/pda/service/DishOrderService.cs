/*
 * Turns an order batch sent from a handheld into database rows. First it checks for a duplicate by
 * serial, looks up the waiter and the table, appends the table's automatic dishes and checks
 * stock. Then, inside one transaction, it inserts an order header if the table has no unpaid
 * order, adds the dish rows and the rows for charged notes, updates the table, and writes an odba
 * record and two print jobs. On success the order id is returned as a string; on rejection or
 * failure it returns an empty string and sets error. A single OrderParam carries the shared values
 * through the save steps, and saveOrders must run first because every later row reads
 * param.orderId.
 */
using GalveVo.database;
using GalveVo.pda.dto;
using PosTunnel.pda.bo;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ToolsCommon.escort.util;

namespace GalveVo.pda.service
{
    public class DishOrderService
    {
        static DishOrderService()
        {
            // Runs once, before the class is first used, and hands this class's type to LogUtil.
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static string dishOrder(DishOrderBO orderBO, out string error)
        {
            // rs stays empty on every failure path, so a non-empty result means the order was
            // saved or already existed.
            error = "";
            var rs = "";
            try
            {
                // fillDetailFields writes the serial into detail.borrowTime, so a batch that is
                // sent again finds its earlier order here; no match gives -1.
                int orderId = CustomSqlService.findOrder(orderBO.serial);
                if (orderId > 0)
                {
                    // The existing order id is returned, but error is also set, so callers must go
                    // by the return value.
                    error = "此批次已处理，重单过滤";
                    return orderId + "";
                }
                var user = PeopleInfoService.queryUser(orderBO.waiterCode, orderBO.waiterPwd);
                if (Assert.isNull(user))
                {
                    error = "服务员信息不存在";
                    return rs;
                }
                // Holds 0 when the station table is empty.
                int station = CustomSqlService.station();
                // A non-numeric tableId makes int.Parse throw, which the outer catch turns into a
                // general processing error.
                var table = TableService.queryTable(int.Parse(orderBO.tableId));
                if (Assert.isNull(table))
                {
                    error = "餐桌不存在";
                    return rs;
                }
                var dishMenus = orderBO.dishMenus;
                LogUtil.info("下单菜品：：" + ConvertUtil.toString(dishMenus));
                // Adds the automatic dishes to the same list before validation, so they are
                // stock-checked and saved like ordered dishes.
                appendAutoMenu(table, dishMenus, orderBO.peopleNum);


                // Ids are deduplicated because queryTodict cannot take duplicates; a non-numeric
                // menuId throws here. The one dictionary is shared by validation and by
                // batchSaveDetail.
                var checkDict = CustomSqlService.queryTodict(dishMenus.Select(it => int.Parse(it.menuId)).Distinct().ToList());
                List<DishMenuBO> menus = validateMenu(dishMenus, checkDict);
                // Any line that fails the stock check rejects the whole batch, and error lists
                // each reason on its own line.
                if (Assert.isNotNull(menus) && menus.Count > 0)
                {
                    StringBuilder sbr = new StringBuilder();
                    foreach (var it in menus)
                    {
                        sbr.AppendFormat("{0}\n", it.checkResult);
                    }
                    error = sbr.ToString();
                    return rs;
                }

                // A first batch on a table gets obtyp 0 and addNum 0.
                int obtyp = 0;
                int addNum = 0;
                orderId = CustomSqlService.findOrderId(orderBO.tableId);
                // An unpaid order already exists, so this batch is added to it with obtyp 2, and
                // addNum is one past the highest earlier batch number. For example, a maximum oban
                // of 1 gives addNum 2, and no earlier rows (-1) give 0.
                if (orderId > 0)
                {
                    obtyp = 2;
                    addNum = CustomSqlService.dishAddNum(orderId) + 1;
                }
                // A null description gives an empty builder. Each whole-order note is appended
                // after a "|", so "mild" with notes A and B becomes "mild|A|B".
                var sbrDesc = new StringBuilder(orderBO.description);
                if (Assert.isNotNull(orderBO.totalNotes))
                {
                    foreach (var it in orderBO.totalNotes)
                    {
                        sbrDesc.Append("|").Append(it.name);
                    }
                }

                OrderParam param = new OrderParam
                {
                    user = user,
                    table = table,
                    obtyp = obtyp,
                    addNum = addNum,
                    orderId = orderId,
                    station = station,
                    peopleNum = orderBO.peopleNum,
                    describe = sbrDesc.ToString(),
                    serial = orderBO.serial
                };
                // All writes share one client and one transaction, so a failure in any step rolls
                // back every row of this batch.
                using (SqlSugarClient client = DbHelper.getInstance())
                {
                    try
                    {
                        client.BeginTran();
                        // Only a new order gets a header row, and its identity is copied into
                        // param because the detail, table, odba and print-job rows all read
                        // param.orderId.
                        if (orderId <= 0)
                        {
                            orderId = saveOrders(client, param);
                            param.orderId = orderId;
                        }
                        // Details are saved before modifyTable, because the table's tmpAmount is
                        // summed from the detail rows.
                        batchSaveDetail(client, param, dishMenus, checkDict);
                        modifyTable(client, param);
                        saveODBA(client, param);
                        savePrintJob(client, param);
                        client.CommitTran();
                        // The id is set only after the commit succeeds, so a rollback leaves the
                        // result empty.
                        rs = orderId + "";
                    }
                    catch (Exception e)
                    {
                        client.RollbackTran();
                        error = "写入菜品数据异常，事务回滚";
                        LogUtil.error(error, e);

                    }
                }

            }
            catch (Exception e)
            {
                // Catches failures before the transaction, such as parse errors or lookup
                // exceptions.
                error = "处理点菜数据异常";
                LogUtil.error(error, e);
            }
            return rs;
        }

        /// <summary>
        /// 自动添加人数附加菜
        /// </summary>
        /// <param name="table"></param>
        /// <param name="dishMenus"></param>
        /// <param name="peopleNum"></param>
        private static void appendAutoMenu(TableBO table, List<DishMenuBO> dishMenus, int peopleNum)
        {
            // A blank or non-numeric autoPlan leaves the id at 0, which skips the automatic
            // dishes.
            int autoPlanId = 0;
            int.TryParse(table.autoPlan, out autoPlanId);
            // Automatic dishes are added only when the table status is "A", autoMode is 1 and a
            // plan id is set.
            if (table.status.Equals("A") && table.autoMode == 1 && autoPlanId > 0)
            {
                var menuAutos = MenuService.queryMenuAuto(autoPlanId);
                if (Assert.isNotNull(menuAutos))
                {
                    // Plan dishes missing from this dictionary are skipped without notice.
                    var autoDict = CustomSqlService.queryTodict(menuAutos.Select(it => it.menuId).Distinct().ToList());
                    foreach (var it in menuAutos)
                    {
                        if (Assert.isNotNull(autoDict) && autoDict.ContainsKey(it.menuId))
                        {
                            var chk = autoDict[it.menuId];
                            decimal quan = it.menuQuan;
                            decimal price = chk.price1;
                            // calMode 1 scales the quantity by the number of guests: menuQuan 2
                            // with peopleNum 4 gives 8. Any other mode keeps menuQuan as it is.
                            if (it.calMode == 1)
                            {
                                quan = it.menuQuan * peopleNum;
                            }
                            // The price starts at price1 and is replaced when the plan's unit
                            // matches unit2 or unit3. unit3 is checked last, so it wins if both
                            // match.
                            if (Assert.isNotBlank(chk.unit2) && chk.unit2.Equals(it.menuUnit))
                            {
                                price = chk.price2;
                            }
                            if (Assert.isNotBlank(chk.unit3) && chk.unit3.Equals(it.menuUnit))
                            {
                                price = chk.price3;
                            }
                            // The added lines carry an empty note list and no custom note, so
                            // parseChargeNote yields no charges for them.
                            dishMenus.Add(new DishMenuBO
                            {
                                menuId = chk.menuId + "",
                                menuName = chk.menuName,
                                quantity = quan,
                                price = price,
                                unit = it.menuUnit,
                                menuNotes = new List<AnnotateBO>()
                            });
                        }
                    }
                }
                LogUtil.info("附加自动下单菜品：：" + ConvertUtil.toString(dishMenus));
            }
        }

        /// <summary>
        /// 无限量菜品，数量校验
        /// </summary>
        /// <param name="dishMenus"></param>
        /// <param name="checkDict"></param>
        /// <returns></returns>
        private static List<DishMenuBO> validateMenu(List<DishMenuBO> dishMenus, Dictionary<int, CheckMenu> checkDict)
        {
            // Collects the lines that fail the check; an empty list means the batch may be saved.
            List<DishMenuBO> notUsables = new List<DishMenuBO>();
            // Lines of the same dish count together against its stock.
            Dictionary<int, decimal> orderedDict = new Dictionary<int, decimal>();
            foreach (var it in dishMenus)
            {
                int menuId = 0;
                // Lines whose menu is not in checkDict are not checked here; batchSaveDetail later
                // skips them and logs an error.
                int.TryParse(it.menuId, out menuId);
                if (checkDict != null && checkDict.ContainsKey(menuId))
                {
                    var chk = checkDict[menuId];
                    decimal ordered = it.quantity + (orderedDict.ContainsKey(menuId) ? orderedDict[menuId] : 0);
                    orderedDict[menuId] = ordered;
                    // A stock value of -1 marks a menu without a limit.
                    if (chk.quantity == -1)
                    {
                        LogUtil.info(string.Format("[{0}]数量充足，不限量", it.menuName));
                    }
                    else if (chk.quantity == 0)
                    {
                        it.checkResult = string.Format("[{0}]已沽清", it.menuName);
                        LogUtil.info(it.checkResult);
                        notUsables.Add(it);
                    }
                    else if (chk.quantity > 0 && ordered > chk.quantity)
                    {
                        it.checkResult = string.Format("[{0}]不足，已点[{1}]--库存[{2}]", it.menuName, ConvertUtil.formatToStr(ordered), ConvertUtil.formatToStr(chk.quantity));
                        LogUtil.info(it.checkResult);
                        notUsables.Add(it);
                    }
                    else
                    {
                        LogUtil.info(string.Format("[{0}]数量充足，已点[{1}]--库存[{2}]", it.menuName, ConvertUtil.formatToStr(it.quantity), ConvertUtil.formatToStr(chk.quantity)));
                    }

                }
            }
            return notUsables;
        }

        /// <summary>
        /// 保存orders
        /// </summary>
        /// <param name="client"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private static int saveOrders(SqlSugarClient client, OrderParam param)
        {
            // hallId and tableId are parsed from the table's string ids, and a non-numeric value
            // throws inside the transaction. The remaining flags are fixed values for a new unpaid
            // order.
            OrdersDTO order = new OrdersDTO
            {
                hallId = int.Parse(param.table.hallId),
                tableId = int.Parse(param.table.id),
                peopleNum = param.peopleNum,
                palmId = param.user.name,
                orderDateTime = DateUtil.getNowDateTime(),
                stationId = param.station,
                describe = param.describe,
                discount = 1,
                isModify = 1,
                isPayoff = 0,
                aodptag = 0,
                isCount = 0,
                alldiscount = "0",
                recordUpdated = 1
            };
            // Returns the identity of the new order row.
            return client.Insertable(order).ExecuteReturnIdentity();
        }

        /// <summary>
        /// 保存菜品 和注释
        /// </summary>
        /// <param name="client"></param>
        /// <param name="param"></param>
        /// <param name="checkDict"></param>
        private static void batchSaveDetail(SqlSugarClient client, OrderParam param, List<DishMenuBO> dishMenus, Dictionary<int, CheckMenu> checkDict)
        {
            foreach (var it in dishMenus)
            {
                int menuId = 0;
                // Lines with a missing or unknown menuId are logged and skipped, so they never
                // reach the database.
                int.TryParse(it.menuId, out menuId);
                CheckMenu menu = null;
                if (checkDict != null && checkDict.ContainsKey(menuId))
                {
                    menu = checkDict[menuId];
                }
                else
                {
                    LogUtil.error(string.Format("数据库中不存在菜品编码[{0}]的菜品", it.menuId));
                    continue;
                }
                string freeNote = "";
                // Note names become the dish's free-text description; notes with a positive value
                // come back as charges.
                List<AnnotateBO> chargeNotes = parseChargeNote(it, out freeNote);
                //菜品详情
                DetailDTO detail = buildMenuDetail(param, it, menu, freeNote);
                // The identity of the dish row becomes addParentId of its charge rows.
                var detailId = client.Insertable(detail).ExecuteReturnIdentity();

                    //收费注释详情
                foreach (var note in chargeNotes)
                {
                    // Note types above 4 are logged and not charged; a non-numeric type throws and
                    // rolls back the transaction.
                    if (int.Parse(note.type) > 4)
                    {
                        LogUtil.error(string.Format("此注释加收类型[{0}]暂不支持", ConvertUtil.toString(note)));
                        continue;
                    }
                    DetailDTO noteDt = buildNoteDetail(param, note, detailId, it);
                    client.Insertable(noteDt).ExecuteReturnIdentity();
                }



                // Stock is reduced only for limited menus, and the where clause leaves rows whose
                // quantity is already 0 or less untouched.
                if (menu.quantity != -1)
                {
                    string sql = "update menu set quantity = (quantity - @quantity) where quantity > 0 and id = @menuId";
                    List<SugarParameter> sugarParameters = new List<SugarParameter>();
                    sugarParameters.Add(new SugarParameter("@quantity", it.quantity));
                    sugarParameters.Add(new SugarParameter("@menuId", it.menuId));
                    client.Ado.ExecuteCommand(sql, sugarParameters);
                }

            }
            // Recomputes the order total from every detail row of the order, including rows from
            // earlier batches.
            string resum = "update orders set amount = (select sum(amount) from detail where orderid=@orderId) where id = @orderId";
            List<SugarParameter> sugarParameter = new List<SugarParameter>();
            sugarParameter.Add(new SugarParameter("@orderId", param.orderId));
            client.Ado.ExecuteCommand(resum, sugarParameter);
        }

        /// <summary>
        /// 构造按价钱收费的附加菜
        /// </summary>
        /// <param name="param"></param>
        /// <param name="note"></param>
        /// <param name="detailId"></param>
        /// <param name="menu"></param>
        /// <returns></returns>
        private static DetailDTO buildNoteDetail(OrderParam param, AnnotateBO note, int detailId, DishMenuBO menu)
        {
            // A charge row has menuId and tableId 0 and takes addNum and type from the dish's
            // batch.
            DetailDTO noteDt = new DetailDTO()
            {
                orderId = param.orderId,
                palmId = param.user.name,
                menuId = 0,
                menuname = note.name,
                categoryId = 0,
                categoryname = "",
                mnty = 1,
                addNum = param.addNum,
                type = param.obtyp,
                tableId = 0,
                smid = -1,
                oddt = DateUtil.getNowDateTime()
            };
            decimal quantity = menu.quantity;
            int mode = 0;
            int.TryParse(note.type, out mode);
            // The note type sets the charged quantity. Mode 0 charges once, mode 2 per guest, and
            // mode 3 the dish quantity times the guests. Mode 1, and any other type up to 4, keeps
            // the dish quantity. For example, mode 3 with 2 dishes, 3 guests and value 5 gives
            // quantity 6 and amount 30.
            if (mode == 0)
            {
                quantity = 1;
            }
            else if (mode == 2)
            {
                quantity = param.peopleNum;
            }
            else if (mode == 3)
            {
                quantity = ConvertUtil.format(quantity * param.peopleNum);
            }
            else if (mode == 4)
            {
                // Mode 4 uses the dish price as the quantity, so the amount is price times value:
                // price 40 with value 0.1 gives 4.
                quantity = menu.price;
            }
            decimal amount = ConvertUtil.format(quantity * note.value);
            noteDt.quantity = quantity;
            noteDt.incomeAmount = amount;
            noteDt.amount = amount;
            noteDt.price = note.value;
            noteDt.discount = 1;
            // note.id must be numeric, or the parse throws and the transaction rolls back.
            noteDt.msid = int.Parse(note.id);
            noteDt.addParentId = detailId;
            noteDt.isAddIncome = 1;
            noteDt.addIncomeType = mode;
            noteDt.incomeValue = note.value;
            fillDetailFields(noteDt, param.serial);
            return noteDt;
        }

        /// <summary>
        /// 构造菜品实体
        /// </summary>
        /// <param name="param"></param>
        /// <param name="menu"></param>
        /// <returns></returns>
        private static DetailDTO buildMenuDetail(OrderParam param, DishMenuBO menu, CheckMenu checkMenu, string freeNote)
        {
            // The amount is quantity times price, with no discount, so 2 at 18.5 gives 37.0. msid
            // -1 and isAddIncome 0 mark a plain dish row.
            DetailDTO detail = new DetailDTO()
            {
                orderId = param.orderId,
                palmId = param.user.name,
                menuId = int.Parse(menu.menuId),
                menuname = menu.menuName,
                categoryId = checkMenu.categoryId,
                categoryname = checkMenu.categoryName,
                unit = menu.unit,
                scsn = checkMenu.scsn,
                scna = checkMenu.scna,
                addNum = param.addNum,
                type = param.obtyp,
                tableId = int.Parse(param.table.id),
                oddt = DateUtil.getNowDateTime(),
                describe = freeNote,
                mnty = 1,
                smid = -1,
                quantity = menu.quantity,
                price = menu.price,
                discount = 1,
                msid = -1,
                amount = decimal.Multiply(menu.quantity, menu.price),
                isAddIncome = 0,
                addIncomeType = -1,
                incomeValue = 0,
                incomeAmount = 0
            };
            fillDetailFields(detail, param.serial);
            return detail;
        }


        /// <summary>
        /// 校验方法详情
        /// </summary>
        /// <param name="detail"></param>
        private static void fillDetailFields(DetailDTO detail, string serial)
        {
            detail.isPreOut = 0;
            detail.outTag = 0;
            detail.pretyp = "0";
            detail.recordUpdated = 0;
            detail.origDis = 1;
            detail.odsRate = 1;
            detail.notTj = 0;
            detail.posId = -5;
            // Storing the serial lets findOrder detect a batch that is sent again.
            detail.borrowTime = serial;
        }

        /// <summary>
        /// 解析附加菜
        /// </summary>
        /// <param name="menu"></param>
        /// <param name="freeNote"></param>
        /// <returns></returns>
        private static List<AnnotateBO> parseChargeNote(DishMenuBO menu, out string freeNote)
        {
            List<string> freeNotes = new List<string>();
            List<AnnotateBO> chargeNotes = new List<AnnotateBO>();
            // Only a non-blank custom note is kept.
            if (Assert.isNotBlank(menu.customNote))
            {
                freeNotes.Add(menu.customNote);
            }
            var menuNotes = menu.menuNotes;
            if (Assert.isNotNull(menuNotes) && menuNotes.Count > 0)
            {
                foreach (var it in menuNotes)
                {
                    freeNotes.Add(it.name);
                    // Notes with a positive value are charged and also kept in the text, so they
                    // appear in both places.
                    if (it.value > 0)
                    {
                        chargeNotes.Add(it);
                    }
                }
            }
            var cates = menu.cateNotes;
            if (Assert.isNotNull(cates) && cates.Count > 0)
            {

                foreach (var it in cates)
                {
                    freeNotes.Add(it.name);
                    if (it.value > 0)
                    {
                        chargeNotes.Add(it);
                    }
                }
            }
            // Parts are joined with "|". A custom note "less salt" with notes "egg" (value 2) and
            // "no onion" (0) gives "less salt|egg|no onion" and one charge, egg.
            freeNote = freeNotes.Count > 0 ? string.Join("|", freeNotes) : "";
            return chargeNotes;
        }

        /// <summary>
        /// 保存打印任务
        /// </summary>
        /// <param name="client"></param>
        /// <param name="param"></param>
        private static void savePrintJob(SqlSugarClient client, OrderParam param)
        {
            // operateType depends on addNum, so a batch on an existing order that got addNum 0 is
            // labelled the same as a new order.
            PrintJobDTO job = new PrintJobDTO()
            {
                orderId = param.orderId,
                taskIndex = param.addNum,
                odtm = DateUtil.getNowDateTime(),
                billType = "消费单",
                operateType = (param.addNum > 0) ? "追加" : "新规",
                isPreOut = 1
            };
            client.Insertable(job).ExecuteReturnIdentity();
            // A second job with an empty billType is inserted from the same object.
            job.billType = "";
            client.Insertable(job).ExecuteReturnIdentity();
        }
        /// <summary>
        /// 保存修改明细
        /// </summary>
        /// <param name="client"></param>
        /// <param name="param"></param>
        private static void saveODBA(SqlSugarClient client, OrderParam param)
        {
            // oban is the batch number that dishAddNum reads back, so this row sets the addNum of
            // the next batch on the order.
            OdbaDTO odba = new OdbaDTO()
            {
                oban = param.addNum,
                obdt = DateUtil.getNowDateTime(),
                obodm = param.user.name,
                obrao = param.user.name,
                obtyp = param.obtyp,
                oboi = param.orderId,
                obgd = param.describe,
                obpi = -1,
                aodptag = 0,
                recordUpdated = 0
            };
            client.Insertable(odba).ExecuteReturnIdentity();

        }

        /// <summary>
        /// 修改桌态
        /// </summary>
        /// <param name="client"></param>
        /// <param name="param"></param>
        private static void modifyTable(SqlSugarClient client, OrderParam param)
        {
            // Marks the table with status 'C', links it to the order and stores the current sum of
            // the order's details, including this batch.
            string sql = @" update Tables set status='C',orderId=@orderId,tmpAmount=(select sum(amount) from detail where orderid=@orderId) where id=@tableId";
            List<SugarParameter> sugarParameters = new List<SugarParameter>();
            sugarParameters.Add(new SugarParameter("@orderId", param.orderId));
            sugarParameters.Add(new SugarParameter("@tableId", param.table.id));
            client.Ado.ExecuteCommand(sql, sugarParameters);

        }

    }
}
