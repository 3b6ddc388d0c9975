/*
 * Carries out the PDA's order changes (cancelling dishes, changing quantities, rushing or holding
 * dishes, marking dishes served), and also reads an order and queues a print job. The public entry
 * points cancelOrder and modifyOrder first check the waiter's code and password through
 * PeopleInfoService. They refuse any order that CustomSqlService.payoff reports as settled, then
 * hand off to a private worker. Each worker opens its own client, runs its statements inside one
 * transaction, and reports failure only through its out error string, which the caller turns into
 * the bool result (blank means success). Workers that change quantities end with
 * updateTableAndOrderAmount, so order and table totals are recomputed from the detail rows before
 * commit.
 */
using GalveVo.database;
using GalveVo.pda.dto;
using PosTunnel.constant;
using PosTunnel.pda.bo;
using SqlSugar;
using SqlSugar.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ToolsCommon.escort.util;

namespace GalveVo.pda.service
{
    /// <summary>
    /// Describes one kind of print job: the bill type text, the operate type and the task index
    /// copied into the job row.
    /// </summary>
    public class PrintRule
    {
        public string billType { get; set; }
        public string operateType { get; set; }
        public int taskIndex { get; set; } 
    }

    public class OptionOrderService
    {
        /// <summary>
        /// Print rules keyed by short code. printOrder only reads the "xfd" entry, and a key not
        /// present here would make the indexer throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, PrintRule> ruleDict = new Dictionary<string, PrintRule>() {
            {"xfd", new PrintRule(){ billType = "消费单", operateType = "0", taskIndex = -1}},
            {"jzd", new PrintRule(){ billType = "结帐单", operateType = "正常", taskIndex = 0}},
            {"sypz", new PrintRule(){ billType = "收银凭条", operateType = "正常", taskIndex = 0}},
        };

        /// <summary>
        /// Runs once, before the class is first used, and binds LogUtil to this type for the error
        /// logging below.
        /// </summary>
        static OptionOrderService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 订单退菜
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool cancelOrder(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            try
            {
                // A null user means no staff row matched the code and password, so nothing is
                // changed.
                UserDTO user = PeopleInfoService.queryUser(orderInfo.waiterCode, orderInfo.waiterPwd);
                if (Assert.isNull(user))
                {
                    error = "服务员信息不存在";
                }
                else
                {
                    // orderId arrives as text. A non-numeric value throws FormatException, which
                    // the catch below turns into the generic failure message.
                    int orderId = int.Parse(orderInfo.orderId);
                    // A positive result stops the cancel; the message covers both a missing order
                    // and a settled one.
                    if (CustomSqlService.payoff(orderId) > 0)
                    {
                        error = "订单不存在或已结账";
                    }
                    else
                    {
                        // Each cancel batch gets the next addNum. If cancelAddNum returns 2, every
                        // cancel row written by this call is tagged 3.
                        int addNum = CustomSqlService.cancelAddNum(orderId) + 1;
                        cancelFood(user, orderInfo, addNum, out error);
                        // cancelFood signals failure only through a non-blank error, so a blank
                        // error means every detail was cancelled and committed.
                        return Assert.isBlank(error);
                    }
                }
            }
            catch (Exception ex)
            {
                error = "写入退菜品数据异常，事务回滚";
                LogUtil.error(error, ex);
            }
            return false;
        }
        
        /// <summary>
        /// 退菜品
        /// </summary>
        /// <param name="user"></param>
        /// <param name="orderInfo"></param>
        /// <param name="addNum"></param>
        /// <param name="error"></param>
        private static void cancelFood(UserDTO user, OrderInfoBO orderInfo, int addNum, out string error)
        {
            error = "";
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                try
                {
                    // All updates, inserts and the total recalculation for every detail share this
                    // one transaction, so a thrown exception rolls back the whole batch.
                    client.Ado.BeginTran();

                    int orderId = int.Parse(orderInfo.orderId);
                    // Details are handled in request order. The first one that fails a check sets
                    // error and returns, so later details are not touched and the totals are not
                    // recalculated.
                    foreach (OrderDetailBO detail in orderInfo.details)
                    {

                        // 判断是否已退菜或已出菜
                        string sql_ = string.Format("select cast(quantity as numeric(18,4)) as quantity from detail where id={0} and outTag=0", int.Parse(detail.detailId));
                        // Reads the detail's current quantity only while its outTag is 0, passing
                        // 0 as findExecute's third argument. A result of 0 is taken to mean the
                        // dish is already fully cancelled or already served.
                        decimal opQuantity_ = CustomSqlService.findExecute(client, sql_, 0).ObjToDecimal();
                        if (opQuantity_.CompareTo(0) == 0)
                        {
                            error = "菜品已退或已出";
                            return;
                        }

                        // 判断是否超出数量限制
                        if (detail.optionNum.CompareTo(opQuantity_) == 1)
                        {
                            // Reached when the requested count exceeds what remains: with 2 left
                            // and optionNum 3, the message reports a maximum of 2. Equal counts
                            // pass and cancel the whole line.
                            error = "菜品超限制,最多可退:" + opQuantity_;
                            return;
                        }

                        // 修改订单中菜品的数量
                        List<SugarParameter> par = new List<SugarParameter>();
                        // Within the SET list, every quantity reference reads the value from
                        // before the update, so amount becomes the reduced quantity times price.
                        // For example, quantity 3, optionNum 1 and price 20 give quantity 2,
                        // amount 40, and tCancelNum raised by 1. Both id and orderId must match,
                        // so a detail belonging to another order is left alone.
                        sql_ = "update detail set quantity=round(quantity-@optionNum,2),tCancelNum=isnull(tCancelNum,0)+@optionNum,amount=round(quantity-@optionNum,2)*price,describe=@describe where id=@detailId and orderId=@orderId";
                        par.Add(new SugarParameter("@optionNum", detail.optionNum));
                        par.Add(new SugarParameter("@describe", detail.optionRemark));
                        par.Add(new SugarParameter("@detailId", detail.detailId));
                        par.Add(new SugarParameter("@orderId", orderId));
                        client.Ado.ExecuteCommand(sql_, par);

                        // 插入订单菜品退单数据
                        sql_ = "insert into cancelmenudetail(outTag,isPreOut,pretyp,price,quantity,discount,amount,describe,orderId,addNum,menuId,categoryId,categoryName,menuName,unit,palmId,type,posId,ODDT,tableId,MNTY,msId,smid) select outTag,isPreOut,pretyp,price, -@optionNum as quantity,discount, - round(@optionNum*@price,2) as amount,@describe,orderId,@addNum as addNum,menuId,categoryId,categoryName,menuName,unit,@userName as palmId,1,-4,getDate(),tableId,MNTY,msId,smid from detail where id=@detailId and orderId=@orderId";
                        // The cancel record copies the detail row as it stands after the update,
                        // but stores the cancelled count and value as negatives: -optionNum and
                        // -round(optionNum × request price, 2). It is stamped with this batch's
                        // addNum and the waiter's name as palmId. For example, optionNum 1 at
                        // price 20 gives -1 and -20.
                        par.Clear();
                        par.Add(new SugarParameter("@optionNum", detail.optionNum));
                        par.Add(new SugarParameter("@price", detail.price));
                        par.Add(new SugarParameter("@describe", detail.optionRemark));
                        par.Add(new SugarParameter("@addNum", addNum));
                        par.Add(new SugarParameter("@userName", user.name));
                        par.Add(new SugarParameter("@detailId", detail.detailId));
                        par.Add(new SugarParameter("@orderId", orderId));
                        client.Ado.ExecuteCommand(sql_, par);
                        
                        // 退 做法
                        sql_ = "update detail set quantity=(case when round(quantity-@optionNum,2)>0 then round(quantity-@optionNum,2) else 0 end),tCancelNum=isnull(tCancelNum,0)+@optionNum,amount=(case when round(quantity-@optionNum,2)>0 then round(quantity-@optionNum,2) else 0 end) * price ,incomeAmount=round((isnull(tCancelNum,0)+@optionNum)*price,2) where addIncomeType = 1 and  addParentId=@detailId and orderId=@orderId";
                        // Also reduces the practice rows (addIncomeType 1) attached to this detail
                        // through addParentId, clamping their quantity at 0. A child at 1 with
                        // optionNum 2 ends at 0 rather than -1. Its incomeAmount becomes the total
                        // cancelled so far times price.
                        par.Clear();
                        par.Add(new SugarParameter("@optionNum", detail.optionNum));
                        par.Add(new SugarParameter("@detailId", detail.detailId));
                        par.Add(new SugarParameter("@orderId", orderId));
                        client.Ado.ExecuteCommand(sql_, par);


                        // 退菜后，如果该菜品已经全部退完，做法就不再算钱。
                        sql_ = string.Format("select cast(quantity as numeric(18,4)) as quantity from detail where id={0}", int.Parse(detail.detailId));
                        // Re-reads the parent's quantity after the update, this time without the
                        // outTag filter.
                        decimal preQuantity_ = CustomSqlService.findExecute(client, sql_, 0).ObjToDecimal();
                        if (preQuantity_.CompareTo(0) == 0)
                        {
                            // When the parent now stands at 0, every child row under it is zeroed,
                            // including tCancelNum and incomeAmount, whatever its addIncomeType.
                            // This leaves no practice charge on a fully cancelled dish.
                            sql_ = "update detail set quantity=0,tCancelNum=0,amount=0 ,incomeAmount=0 where addParentId=@detailId and orderId=@orderId";
                            par.Clear();
                            par.Add(new SugarParameter("@detailId", detail.detailId));
                            par.Add(new SugarParameter("@orderId", orderId));
                            client.Ado.ExecuteCommand(sql_, par);
                        }

                        // 插入订单菜品退单日志
                        sql_ = "insert into log(userId,userName,operateType,datetime,objectId,objectName,quantity,amount,performMan,orderId)  values(@userCode,@userName,'[pda]退菜',getDate(),@menuId,@menuName,@optionNum,round(@optionNum*@price,2),@userName,@orderId)";
                        // Writes one log row per cancelled detail, with the amount computed from
                        // the request's price and count.
                        par.Clear();
                        par.Add(new SugarParameter("@userCode", user.code));
                        par.Add(new SugarParameter("@userName", user.name));
                        par.Add(new SugarParameter("@menuId", detail.menuId));
                        par.Add(new SugarParameter("@menuName", detail.menuName));
                        par.Add(new SugarParameter("@optionNum", detail.optionNum));
                        par.Add(new SugarParameter("@price", detail.price));
                        par.Add(new SugarParameter("@orderId", orderId));
                        client.Ado.ExecuteCommand(sql_, par);

                        // 归还部分沽清量
                        sql_ = string.Format("select cast(quantity as numeric(18,4)) as quantity from menu where id={0}", int.Parse(detail.menuId));
                        // Reads the menu's stock quantity to decide whether the cancelled count is
                        // given back.
                        decimal menuQuantity_ = CustomSqlService.findExecute(client, sql_, 0).ObjToDecimal();
                        // Only stock values above -1 are raised; a menu at -1 or below is left
                        // unchanged. For example, stock 3 with optionNum 2 becomes 5.
                        if (menuQuantity_.CompareTo(-1) > 0)
                        {
                            sql_ = "update menu set quantity=round(quantity+@optionNum,2) where id=@menuId";
                            par.Clear();
                            par.Add(new SugarParameter("@optionNum", detail.optionNum));
                            par.Add(new SugarParameter("@menuId", int.Parse(detail.menuId)));
                            client.Ado.ExecuteCommand(sql_, par);
                        }
                    }

                    // 修改订单金额
                    updateTableAndOrderAmount(client, orderId);

                    // Commits only after the order and table totals have been recalculated from
                    // the updated detail rows within the same transaction.
                    client.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    // Any failing statement undoes every detail processed in this call.
                    client.Ado.RollbackTran();
                    LogUtil.error("退菜失败", ex);
                    error = "退菜失败";
                }
            }
        }

        /// <summary>
        /// 订单改菜
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool modifyOrder(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            try
            {
                // Applies the same waiter and order checks as cancelOrder before any change is
                // made.
                UserDTO user = PeopleInfoService.queryUser(orderInfo.waiterCode, orderInfo.waiterPwd);
                if (Assert.isNull(user))
                {
                    error = "服务员信息不存在";
                }
                else
                {
                    int orderId = int.Parse(orderInfo.orderId);
                    if (CustomSqlService.payoff(orderId) > 0)
                    {
                        error = "订单不存在或已结账";
                    }
                    else
                    {
                        string optType = orderInfo.optionType;
                        // Dispatches on optionType. A null optionType throws here and ends in the
                        // catch below with the generic message.
                        if (optType.Equals(PdaOption.OPTION_MODIFY))
                        {
                            // modifyFood receives no user, so quantity changes write no log row.
                            modifyFood(orderInfo, out error);
                        }
                        else if (optType.Equals(PdaOption.OPTION_RUSH0) || optType.Equals(PdaOption.OPTION_RUSH1))
                        {
                            rushFood(user, orderInfo, out error);
                        }
                        else if (optType.Equals(PdaOption.OPTION_TAG))
                        {
                            outFood(orderInfo, out error);
                        }
                        else
                        {
                            // Any other option code is rejected without opening a database client.
                            error = "指定指令暂不支持";
                            return false;
                        }

                        // A blank error from the chosen worker means its transaction committed.
                        return Assert.isBlank(error);
                    }
                }
            }
            catch (Exception ex)
            {
                error = "写入修改菜品数据异常，事务回滚";
                LogUtil.error(error, ex);
            }
            return false;
        }

        /// <summary>
        /// 修改菜品
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <param name="error"></param>
        private static void modifyFood(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                try
                {
                    List<OrderDetailBO> foods = orderInfo.details;

                    // One transaction covers all quantity changes and the total recalculation.
                    client.Ado.BeginTran();
                    int orderId = int.Parse(orderInfo.orderId);
                    foreach (OrderDetailBO food in foods)
                    {
                        // Sets the quantity to the requested value rather than subtracting from
                        // it, and recomputes amount from the stored price. For example, optionNum
                        // 2.5 at price 10 gives quantity 2.5 and amount 25. No cancel record, log
                        // row or stock change is written here.
                        string sql = "update detail set quantity=round(@optionNum,2), amount = (round(@optionNum * price,2)) where id = @detailId and orderId = @orderId";
                        List<SugarParameter> par = new List<SugarParameter>();
                        par.Add(new SugarParameter("@detailId", food.detailId));
                        par.Add(new SugarParameter("@optionNum", food.optionNum));
                        par.Add(new SugarParameter("@orderId", orderId));
                        client.Ado.ExecuteCommand(sql, par);
                    }

                    // 修改订单金额
                    updateTableAndOrderAmount(client, orderId);

                    // Totals are recomputed before commit, so orders.amount and the table's
                    // tmpAmount match the new quantities.
                    client.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    client.Ado.RollbackTran();
                    LogUtil.error("菜品改量失败", ex);
                    error = "菜品改量失败";
                }
            }
        }

        /// <summary>
        /// 催菜: PdaOption.OPTION_RUSH1
        /// 叫起: PdaOption.OPTION_RUSH0
        /// </summary>
        /// <param name="user"></param>
        /// <param name="orderInfo"></param>
        /// <param name="error"></param>
        private static void rushFood(UserDTO user, OrderInfoBO orderInfo, out string error)
        {
            error = "";
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                try
                {
                    List<OrderDetailBO> foods = orderInfo.details;
                    
                    client.Ado.BeginTran();
                    int orderId = int.Parse(orderInfo.orderId);
                    foreach (OrderDetailBO food in foods)
                    {
                        // Looks for a detail of this menu stored under the negated order id, where
                        // the copy inserted below is kept. The check is by menuId, so several
                        // details of the same menu share one copy.
                        string sql_ = string.Format("select id from detail where orderId=-{0} and menuId = {1}", orderId, int.Parse(food.menuId));
                        List<SugarParameter> par = new List<SugarParameter>();
                        par.Add(new SugarParameter("@detailId", food.detailId));
                        par.Add(new SugarParameter("@orderId", orderId));
                        client.Ado.ExecuteCommand(sql_, par);
                        // When the lookup yields 0, the requested detail row is copied under
                        // -orderId with type 4 and the current time in CCDT; its other listed
                        // fields are kept.
                        if (CustomSqlService.findExecute(client,sql_,0).ObjToInt() == 0)
                        {
                            sql_ = "insert into detail (orderId,addNum,menuId,menuName,unit,price,quantity,discount,cookMode,palmId,type,mnty,msid,smid,CCDT,describe)  select -orderId as orderId,addNum,menuId,menuName,unit,price,quantity,discount,cookMode,palmId,4 as type,mnty,msid,smid,getDate() as CCDT,describe from detail  where orderId=@orderId and id = @detailId";
                            par.Clear();
                            par.Add(new SugarParameter("@detailId", food.detailId));
                            par.Add(new SugarParameter("@orderId", orderId));
                            client.Ado.ExecuteCommand(sql_, par);

                        }

                        // OPTION_RUSH1 counts as a rush and anything else arriving here as a hold;
                        // modifyOrder routes only OPTION_RUSH0 and OPTION_RUSH1 to this method.
                        bool isHurry = orderInfo.optionType.Equals(PdaOption.OPTION_RUSH1);
                        string logText = isHurry ? "催菜" : "叫起";
                        // A rush adds 1 to HurryMenuNum and a hold adds 100, so one counter
                        // records both: two rushes and one hold give 102. CCDT is reset to the
                        // current time either way.
                        int subNum = isHurry ? 1 : 100;
                        sql_ = "update detail set HurryMenuNum=isnull(HurryMenuNum,0)+@subNum,CCDT=getDate() where orderId=@orderId and id = @detailId";
                        par.Clear();
                        par.Add(new SugarParameter("@subNum", subNum));
                        par.Add(new SugarParameter("@orderId", orderId));
                        par.Add(new SugarParameter("@detailId", food.detailId));
                        client.Ado.ExecuteCommand(sql_, par);

                        // 告警单 
                        sql_ = string.Format("select '厅名:' + b.name + ' 餐桌:'+Convert(varchar,c.name) + ' 单号：' + Convert(varchar,a.id) from orders a inner join hall b on a.hallId=b.id inner join tables c on a.tableId=c.code where a.id={0}", orderId);
                        // Builds a heading from the hall name, table name and order id by joining
                        // orders, hall and tables.
                        string title = CustomSqlService.findExecute(client,sql_,"").ObjToString();
                        string userName = user.name;
                        // The alert text is the heading, the waiter's name and the action word,
                        // separated by tabs.
                        string content = string.Format("{0}\t\t{1}\t{2}", title, userName, logText);
                        // The new errorPrint id is one more than the current maximum, or 1 when
                        // the table is empty.
                        sql_ = "insert into errorPrint(id,operator,describe) select isnull(max(id),0)+1 as id,@operator,@describe from errorPrint";
                        par.Clear();
                        par.Add(new SugarParameter("@operator", userName));
                        par.Add(new SugarParameter("@describe", content));
                        client.Ado.ExecuteCommand(sql_, par);
                        sql_ = "select isnull(max(id),1) as id from errorPrint";
                        // Reads the highest id back as the id of the row just inserted, so the
                        // print job below can point at this alert.
                        int printId = client.Ado.SqlQuerySingle<int>(sql_);

                        // 插入打印指令
                        sql_ = string.Format("insert into printJob(orderId,billType,taskIndex,isPreOut) values({0},'警告单',{1},1)", orderId, printId);
                        // Queues a warning-slip print job for the order, with the alert id as
                        // taskIndex and isPreOut set to 1. orderId and printId are both integers.
                        client.Ado.ExecuteCommand(sql_);

                        // 插入日志
                        sql_ = "insert into log(userId,userName,operateType,datetime,objectId,objectName,performMan,memo,orderId)  values(@userCode,@userName,@operateType,getDate(),@orderId,'',@userName,@memo,@orderId)";
                        // Logs the action word, with the detail id and menu name joined by a dash
                        // as the memo.
                        par.Clear();
                        par.Add(new SugarParameter("@userCode", user.code));
                        par.Add(new SugarParameter("@userName", user.name));
                        par.Add(new SugarParameter("@operateType", logText));
                        par.Add(new SugarParameter("@orderId", orderId));
                        par.Add(new SugarParameter("@memo", food.detailId + "-" + food.menuName));
                        client.Ado.ExecuteCommand(sql_, par);
                    }

                    // The copy, counter, alert, print job and log rows for every detail commit
                    // together.
                    client.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    client.Ado.RollbackTran();
                    LogUtil.error("催菜(叫起)失败", ex);
                    error = "催菜(叫起)失败";
                }
            }
        }
        
        /// <summary>
        /// 划菜
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <param name="error"></param>
        private static void outFood(OrderInfoBO orderInfo, out string error)
        {
            error = "";
            // Parses and de-duplicates the detail ids before any client is opened. A non-numeric
            // id throws FormatException here, outside this method's try block, and the exception
            // is caught by modifyOrder.
            List<int> detailIds = orderInfo.details.Select(it => int.Parse(it.detailId)).Distinct().ToList();
            int orderId = int.Parse(orderInfo.orderId);

            using (SqlSugarClient client = DbHelper.getInstance())
            {
                try
                {
                    client.Ado.BeginTran();
                    // The id list is built from parsed integers, so only numbers and commas enter
                    // the IN clause. Ids belonging to another order are excluded by the orderId
                    // filter.
                    string sql = "update detail set outTag = 1 where id in (" + string.Join(",", detailIds) + ") and orderId = @orderId";
                    List<SugarParameter> par = new List<SugarParameter>();
                    par.Add(new SugarParameter("@orderId", orderId));
                    client.Ado.ExecuteCommand(sql, par);

                    // Marking a dish served only sets outTag to 1; quantities and totals are
                    // unchanged. cancelFood's outTag=0 check then refuses to cancel these rows.
                    client.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    client.Ado.RollbackTran();
                    LogUtil.error("划菜失败", ex);
                    error = "划菜失败";
                }
            }
        }

        /// <summary>
        /// 更新餐桌与订单金额
        /// </summary>
        /// <param name="client"></param>
        /// <param name="orderId"></param>
        private static void updateTableAndOrderAmount(SqlSugarClient client, int orderId)
        {
            // 修改订单金额
            string sql = "update orders set amount = (select sum(amount) from detail where orderid=@orderId) where id = @orderId";
            // Callers pass in their own client, so both updates join the caller's open
            // transaction. The order total is the sum of amount over all the order's detail rows,
            // practice rows included.
            List<SugarParameter> par = new List<SugarParameter>();
            par.Add(new SugarParameter("@orderId", orderId));
            client.Ado.ExecuteCommand(sql, par);

            // 修改餐桌待结账金额
            sql = " update Tables set orderId=@orderId,tmpAmount=(select sum(amount) from detail where orderid=@orderId) from Orders a inner join Tables b on a.TableID = b.id where a.ID = @orderId";
            // Reuses the same @orderId parameter. The table reached through the order's TableID
            // receives this order id, and the same detail sum as its pending amount.
            client.Ado.ExecuteCommand(sql, par);
        }

        /// <summary>
        /// 打印指定指令
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static bool printOrder(string tableId, out string error)
        {
            error = "";
            try
            {
                // Resolves the table's current order id; a value below 1 is treated as having no
                // open order.
                int orderId = CustomSqlService.findOrderId(tableId);
                if (orderId < 1)
                {
                    error = "订单不存在或已结账";
                    return false;
                }
                else
                {
                    // Always uses the "xfd" rule, which gives taskIndex -1 and operateType "0".
                    // The job is stamped with isPreOut 1 and the current time from DateUtil.
                    PrintRule rule = ruleDict["xfd"];
                    PrintJobDTO printJob = new PrintJobDTO()
                    {
                        orderId = orderId,
                        taskIndex = rule.taskIndex,
                        odtm = DateUtil.getNowDateTime(),
                        billType = rule.billType,
                        operateType = rule.operateType,
                        isPreOut = 1
                    };
                    using (SqlSugarClient client = DbHelper.getInstance())
                    {
                        // A single insert with no explicit transaction; true is returned once it
                        // runs without throwing.
                        client.Insertable(printJob).ExecuteCommand();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                error = "写入打印指令异常，事务回滚";
                LogUtil.error(error, ex);
            }
            return false;
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static OrderInfoBO queryOrder(string tableId, out string error)
        {
            error = "";
            try
            {
                int orderId = CustomSqlService.findOrderId(tableId);
                if (orderId < 1)
                {
                    error = "订单不存在或已结账";
                    return null;
                }
                else
                {
                    using (SqlSugarClient client = DbHelper.getInstance())
                    {
                        // Returns only lines with quantity above 0, so fully cancelled lines drop
                        // out. The inner join with Category supplies isModify and also drops lines
                        // whose categoryId matches no category.
                        string sql = string.Format("select b.isModify,a.* from detail a inner join Category b on a.categoryId = b.id " +
                                                    "where a.quantity>0 and a.orderId = {0}", orderId);
                        List<OrderDetailBO> orderDetail = buildOrderDetail(client.Ado.SqlQuery<DetailDTO>(sql));
                        // The returned order id is the number found for the table, turned back
                        // into text.
                        return new OrderInfoBO()
                        {
                            orderId = orderId.ToString(),
                            details = orderDetail
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                error = "查询订单数据异常";
                LogUtil.error(error, ex);
            }
            return null;
        }

        /// <summary>
        /// 构建订单菜品数据
        /// </summary>
        /// <param name="details"></param>
        /// <returns></returns>
        private static List<OrderDetailBO> buildOrderDetail(List<DetailDTO> details)
        {
            List<OrderDetailBO> boDetails = new List<OrderDetailBO>();
            // A null or empty input gives an empty list, never null.
            if (details != null && details.Count > 0)
            {
                foreach (DetailDTO it in details)
                {
                    // Numeric ids become strings. describe is trimmed, or set to empty when blank.
                    // The 0/1 outTag and isModify flags become bools, with only 1 counting as
                    // true.
                    boDetails.Add(new OrderDetailBO()
                    {
                        detailId = it.id + "",
                        menuId = it.menuId + "",
                        menuName = it.menuname,
                        quantity = it.quantity,
                        price = it.price,
                        unit = it.unit,
                        mnty = it.mnty + "",
                        describe = Assert.isBlank(it.describe) ? "" : it.describe.Trim(),
                        outTag = it.outTag == 1,
                        isModify = it.isModify == 1
                    });
                }
            }
            return boDetails;
        }
    }
}
