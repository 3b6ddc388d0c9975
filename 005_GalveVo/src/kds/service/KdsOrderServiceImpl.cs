/*
 * Serves the kitchen display's order reads and changes. queryOrders builds one parameterized
 * condition over unpaid orders and uses it for both an order query and a detail query.
 * buildOrderDetail then attaches each order's detail rows to it by order id. modifyOrder first
 * checks the waiter and the order's payment state. For whole-order options it reloads the order's
 * details, then dispatches either to rushFood or to outFood. rushFood writes a negative detail
 * copy, raises HurryMenuNum, adds a warning print record, a print job and a log row for each
 * detail, all in one transaction. outFood sets outTag on the chosen detail rows. Failures come
 * back as false or null together with an error text, and the exception is logged.
 */
using SqlSugar;
using SqlSugar.Extensions;
using GalveVo.database;
using GalveVo.kds.dto;
using GalveVo.pda.dto;
using GalveVo.pda.service;
using PosTunnel.constant;
using PosTunnel.kds.bo;
using PosTunnel.kds.filter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using ToolsCommon.escort.util;

namespace GalveVo.kds.service
{
    public class KdsOrderServiceImpl
    {

        static KdsOrderServiceImpl()
        {
            //通过当前方式初始化,方便使用LogUtil.info("")直接打印文档,方便区分类
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Returns the unpaid orders that have details, each carrying its detail rows. On any
        /// exception it sets error and returns null. A null filter, or blank filter fields, lists
        /// all unpaid orders.
        /// </summary>
        public static List<KdsOrderBO> queryOrders(KdsOrderFilter filter, out string error)
        {
            error = "";
            List<KdsOrderDTO> orderList;
            List<KdsDetailDTO> detailList;
            try
            {
                using (var db = DbHelper.getInstance())
                {
                    //查询条件
                    StringBuilder sb = new StringBuilder(" a.isPayoff = 0 ");
                    // Both queries below use this one list, so each placeholder appended to sb
                    // needs a matching parameter here.
                    List<SugarParameter> parameters = new List<SugarParameter>();

                    if (Assert.isNotNull(filter))
                    {
                        if (Assert.isNotBlank(filter.orderId))
                        {
                            sb.Append(" and a.id = @orderId");
                            parameters.Add(new SugarParameter("@orderId", filter.orderId));
                        }
                        if (Assert.isNotBlank(filter.tableId))
                        {
                            sb.Append(" and a.tableId = @tableId");
                            parameters.Add(new SugarParameter("@tableId", filter.tableId));
                        }
                    }

                    // The LEFT JOIN keeps orders whose table has no row in Tables. In that case
                    // ISNULL reports table status 'C' and table type 1.
                    string orderSql = $"select b.name as tableName,ISNULL(b.status,'C') as tableStatus, ISNULL(b.tatyp,1) as tableType, a.orderDateTime as dishTime , a.* from Orders a LEFT JOIN Tables b on b.id = a.tableId where {sb}";
                    // The subquery names Orders as a, so the same condition text, written with a.
                    // prefixes, selects the detail rows of exactly the orders above.
                    string detailSql = $"select * from Detail where OrderID IN (select id from Orders a where {sb})";

                    orderList = db.Ado.SqlQuery<KdsOrderDTO>(orderSql, parameters);
                    detailList = db.Ado.SqlQuery<KdsDetailDTO>(detailSql, parameters);

                    return buildOrderDetail(orderList, detailList);
                }
            }
            catch (Exception ex)
            {
                error = "查询订单数据异常";
                LogUtil.error(error, ex);
            }
            // Reached only after an exception, so a null result always comes with a non-blank
            // error.
            return null;
        }

        /// <summary>
        /// Groups the detail rows by order id and turns each order that has details into a business
        /// object. For example, details for orders 7, 7 and 9, with orders 7 and 8, give a single
        /// order 7 with two details. Order 8 is dropped, and detail 9 has no order to attach to.
        /// </summary>
        private static List<KdsOrderBO> buildOrderDetail(List<KdsOrderDTO> orders, List<KdsDetailDTO> details)
        {
            List<KdsOrderBO> orderList = new List<KdsOrderBO>();
            // If either list is empty, no order can have details, so the result is an empty list.
            if (Assert.isEmpty(orders) || Assert.isEmpty(details))
            {
                return orderList;
            }
            Dictionary<string, List<KdsDetailDTO>> detailMap = new Dictionary<string, List<KdsDetailDTO>>();
            foreach (var dtlItem in details)
            {
                // Both sides build the key by string formatting, so the detail's orderId and the
                // order's id match by their text form.
                string key = $"{dtlItem.orderId}";
                List<KdsDetailDTO> list = null;
                if (detailMap.ContainsKey(key))
                {
                    list = detailMap[key];
                }
                else
                {
                    list = new List<KdsDetailDTO>();
                }
                list.Add(dtlItem);
                detailMap[key] = list;
            }

            foreach (var orderDTO in orders)
            {
                string key = $"{orderDTO.id}";
                if (detailMap.ContainsKey(key))
                {
                    KdsOrderBO orderBO = ConvertUtil.toObject<KdsOrderBO>(orderDTO);
                    // Sets orderId explicitly from the key, independent of what ConvertUtil
                    // copied.
                    orderBO.orderId = key;
                    orderBO.details = ConvertUtil.toObject<List<KdsDetailBO>>(detailMap[key]);
                    orderList.Add(orderBO);
                }
            }

            return orderList;
        }

        /// <summary>
        /// Returns true only when the waiter is found, the payment check passes, the option is
        /// supported and the chosen action leaves error blank. Any exception, including int.Parse
        /// failing on a non-numeric orderId, ends in false with a generic error.
        /// </summary>
        public static bool modifyOrder(KdsOrderBO orderInfo, out string error)
        {
            error = "";

            try
            {
                // Looks up the waiter by the code and password sent with the request. The waiter
                // found here is the one recorded in the warning print and log rows.
                UserDTO user = PeopleInfoService.queryUser(orderInfo.waiterCode, orderInfo.waiterPwd);
                if (Assert.isNull(user))
                {
                    error = "服务员信息不存在";
                    return false;
                }

                // A positive result from payoff rejects the change before any write takes place.
                int orderPayoff = CustomSqlService.payoff(int.Parse(orderInfo.orderId));
                if (orderPayoff > 0)
                {
                    error = "订单不存在或已结账";
                    return false;
                }

                string option = orderInfo.optionType;
                if (PdaOption.OPTION_ALL.Contains(option))
                {
                    // Whole-order options act on every detail of the order. The sent details are
                    // replaced by those stored in the database, and they are kept as sent when the
                    // query finds nothing.
                    var orderList = queryOrders(new KdsOrderFilter { orderId = orderInfo.orderId }, out error);
                    if (Assert.nonEmpty(orderList))
                    {
                        orderInfo.details = orderList[0].details;
                    }
                    // Maps each whole-order option onto its single-item counterpart, so that the
                    // dispatch below handles only three values.
                    if (option.Equals(PdaOption.OPTION_ALL_RUSH0))
                    {
                        option = PdaOption.OPTION_RUSH0;
                    }
                    else if (option.Equals(PdaOption.OPTION_ALL_RUSH1))
                    {
                        option = PdaOption.OPTION_RUSH1;
                    }
                    else if (option.Equals(PdaOption.OPTION_ALL_TAG))
                    {
                        option = PdaOption.OPTION_TAG;
                    }
                }

                if (option.Equals(PdaOption.OPTION_RUSH0)
                    || option.Equals(PdaOption.OPTION_RUSH1))
                {
                    rushFood(user, orderInfo, out error);
                }
                else if (option.Equals(PdaOption.OPTION_TAG))
                {
                    outFood(orderInfo, out error);
                }
                else
                {
                    error = "指定指令暂不支持";
                    return false;
                }

                // The helpers report failure only through error, so a blank error means success.
                return Assert.isBlank(error);
            }
            catch (Exception ex)
            {
                error = "写入修改菜品数据异常，事务回滚";
                LogUtil.error(error, ex);
            }


            return false;
        }

        /// <summary>
        /// For each detail, in one transaction: it ensures a negative copy exists, raises the hurry
        /// count, writes a warning print record and its print job, and logs the action. Any
        /// exception rolls back the work for every item and sets error.
        /// </summary>
        private static void rushFood(UserDTO user,KdsOrderBO orderBO, out string error)
        {
            error = "";
            using (var db = DbHelper.getInstance())
            {
                try
                {
                    List<KdsDetailBO> menuDetail = orderBO.details;

                    // The transaction spans all items, so one failing detail undoes the writes
                    // already made for earlier ones.
                    db.Ado.BeginTran();
                    int orderId = int.Parse(orderBO.orderId);
                    //1.负单生成
                    foreach (KdsDetailBO item in menuDetail)
                    {
                        // Looks for a detail row of the same menu item under the negated order id.
                        // For example, order 42 is checked for rows whose orderId is -42.
                        string sql = "select id from detail where orderId=-@orderId and menuId = @menuId";
                        List<SugarParameter> listParameter = new List<SugarParameter>();
                        listParameter.Add(new SugarParameter("@detailId", item.detailId));
                        listParameter.Add(new SugarParameter("@orderId", orderId));
                        listParameter.Add(new SugarParameter("@menuId", item.menuId));
                        db.Ado.ExecuteCommand(sql, listParameter);

                        // A zero result means no negative copy exists yet. The copy is made from
                        // the original row with its orderId negated, type 4 and CCDT set to the
                        // current time.
                        if (db.Ado.GetScalar(sql, listParameter).ObjToInt() == 0)
                        {
                            sql = "insert into detail (orderId,addNum,menuId,menuName,unit,price,quantity,discount,cookMode,palmId,type,mnty,msid,smid,CCDT,describe) " +
                                " select -orderId as orderId,addNum,menuId,menuName,unit,price,quantity,discount,cookMode,palmId,4 as type,mnty,msid,smid,getDate() as CCDT,describe from detail " +
                                " where orderId=@orderId and id = @detailId";

                            listParameter.Clear();
                            listParameter.Add(new SugarParameter("@detailId", item.detailId));
                            listParameter.Add(new SugarParameter("@orderId", orderId));
                            db.Ado.ExecuteCommand(sql, listParameter);

                        }

                        // Reads the request's original optionType, so both the single and the
                        // whole-order urge variants count as urging, and every other option counts
                        // as the other type.
                        bool isUrge = orderBO.optionType.Equals(PdaOption.OPTION_RUSH1) || orderBO.optionType.Equals(PdaOption.OPTION_ALL_RUSH1);
                        string type = isUrge ? "催菜" : "叫起";
                        var subNum = isUrge ? 1 : 100;

                        // A null HurryMenuNum counts as 0. For example, urging a row that has null
                        // gives 1, and urging again gives 2. The other type adds 100 each time.
                        sql = "update detail set HurryMenuNum=isnull(HurryMenuNum,0)+@subNum,CCDT=getDate() where orderId=@orderId and id = @detailId";
                        listParameter.Clear();
                        listParameter.Add(new SugarParameter("@subNum", subNum));
                        listParameter.Add(new SugarParameter("@orderId", orderId));
                        listParameter.Add(new SugarParameter("@detailId", item.detailId));
                        db.Ado.ExecuteCommand(sql, listParameter);

                        // orderId comes from int.Parse, so only a number is placed directly into
                        // this SQL. The result joins hall name, table name and order id into one
                        // label.
                        sql = $"select '厅名:' + b.name + ' 餐桌:'+Convert(varchar,c.name) + ' 单号：' + Convert(varchar,a.id) from orders a " +
                              $"inner join hall b on a.hallId=b.id " +
                              $"inner join tables c on a.tableId=c.code where a.id={orderId}";

                        string printName = CustomSqlService.findExecute(db, sql, "").ObjToString();

                        string userName = user.name;
                        // The warning text is the order label, the waiter's name and the action
                        // type, separated by tabs.
                        string memo = $"{printName}\t\t{userName}\t{type}";
                        // The new id is one above the current maximum, or 1 when errorPrint is
                        // empty.
                        sql = "insert into errorPrint(id,operator,describe) " +
                                    "select isnull(max(id),0)+1 as id,@operator,@describe from errorPrint";
                        listParameter.Clear();
                        listParameter.Add(new SugarParameter("@operator", userName));
                        listParameter.Add(new SugarParameter("@describe", memo));
                        db.Ado.ExecuteCommand(sql, listParameter);
                        // Reads back the largest id, which is the row just inserted inside this
                        // transaction, to link the print job to it.
                        sql = "select isnull(max(id),1) as id from errorPrint";
                        int id = db.Ado.SqlQuerySingle<int>(sql);
                        //插入打印任务
                        sql = $"insert into printJob(orderId,billType,taskIndex,isPreOut) values({orderId},'警告单',{id},1)";
                        db.Ado.ExecuteCommand(sql);

                        //增加日志
                        sql = $"insert into log(userId,userName,operateType,datetime,objectId,objectName,performMan,memo,orderId) " +
                            $" values(@userId,@userName,@operateType,getDate(),{orderId},'',@performMan,@memo,{orderId})";
                        listParameter.Clear();
                        listParameter.Add(new SugarParameter("@userId", user.code));
                        listParameter.Add(new SugarParameter("@userName", user.name));
                        listParameter.Add(new SugarParameter("@operateType", type));
                        listParameter.Add(new SugarParameter("@performMan", user.name));
                        listParameter.Add(new SugarParameter("@memo", item.detailId + "-" + item.menuName));
                        db.Ado.ExecuteCommand(sql, listParameter);
                    }

                    // Commits only after every detail has been processed.
                    db.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    db.Ado.RollbackTran();
                    LogUtil.error("催菜(叫起)失败", ex);
                    error = "催菜(叫起)失败";
                }
            }
        }

        /// <summary>
        /// Sets outTag to 1 on every detail row named in the request, in a single UPDATE inside a
        /// transaction.
        /// </summary>
        private static void outFood(KdsOrderBO orderBO, out string error)
        {
            error = "";
            // Parses the ids before the try block, so a non-numeric detailId throws out to
            // modifyOrder's catch and not to the rollback below. Duplicates are removed, for
            // example 3, 3, 5 becomes 3, 5.
            List<int> detailIds = orderBO.details.Select(it => int.Parse(it.detailId)).Distinct().ToList();
            using (var db = DbHelper.getInstance())
            {
                try
                {
                    db.Ado.BeginTran();
                    // The ids are parsed integers, so the IN list contains only numbers, for
                    // example "in (3,5)".
                    string sql = "update detail set outTag = 1 where id in (" + String.Join(",", detailIds) + ")";
                    db.Ado.ExecuteCommand(sql);

                    db.Ado.CommitTran();
                }
                catch (Exception ex)
                {
                    db.Ado.RollbackTran();
                    LogUtil.error("划菜失败", ex);
                    error = "划菜失败";
                }
            }
        }
    }
}
