/*
 * Stores orders submitted by handheld devices in the PdaOrder table through SqlSugar and reads
 * them back by status. save builds a record from the request body and inserts it unless a row with
 * the same serial already exists. The two update overloads change one whole record or the status
 * of many, and syncQuery reads rows in batches by status. Each call opens its own client from
 * DbHelper and disposes it when done.
 */
namespace EscortService.escort.service.pda
{
    using EscortService.escort.constant;
    using EscortService.escort.service.model.pda;
    using EscortService.escort.service.pda.plugin;
    using EscortService.escort.service.pda.request;
    using EscortService.escort.util;
    using PosTunnel.pda.bo;
    using SqlSugar;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using ToolsCommon.escort.util;

    public class PdaOrderService
    {
        static PdaOrderService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Idempotent by serial: a resubmitted request whose serial is already stored returns the
        /// stored row instead of inserting a second one. Any failure, including a body that cannot
        /// be built into a record, is logged and yields null.
        /// </summary>
        public static PdaOrder save(PdaRequest request)
        {
            try
            {
                PdaOrder order = buildRecord(request);
                using (SqlSugarClient client = DbHelper.getInstance())
                {
                    PdaOrder existing = client.Queryable<PdaOrder>().Where(it => it.serial.Equals(order.serial)).First();
                    if (Assert.isNotNull(existing))
                    {
                        return existing;
                    }
                    // The generated identity is copied onto the record, which update requires to
                    // be at least 1.
                    order.id = client.Insertable<PdaOrder>(order).ExecuteReturnIdentity();
                    return order;
                }
            }
            catch (Exception exception)
            {
                LogUtil.error("保存订单失败", exception);
                return null;
            }
        }

        public static int update(PdaOrder record)
        {
            try
            {
                // Records without a stored id (below 1) are never sent to the database. The result
                // is the affected row count, and 0 is also returned on error.
                if (Assert.isNull(record) || (record.id < 1))
                {
                    return 0;
                }
                using (SqlSugarClient client = DbHelper.getInstance())
                {
                    record.updateTime = DateUtil.getNowDateTime();
                    return client.Updateable<PdaOrder>(record).ExecuteCommand();
                }
            }
            catch (Exception exception)
            {
                LogUtil.error("订单更新失败", exception);
                return 0;
            }
        }

        /// <summary>
        /// Sets status on every row whose id is in the list and returns the affected row count, or
        /// 0 on error.
        /// </summary>
        public static int update(List<int> list, int status)
        {
            try
            {
                using (SqlSugarClient client = DbHelper.getInstance())
                {
                    return client.Updateable<PdaOrder>().SetColumns(it => it.status == status).Where(it => list.Contains(it.id)).ExecuteCommand();
                }
            }
            catch (Exception exception)
            {
                LogUtil.error("订单更新失败", exception);
                return 0;
            }
        }

        public static List<PdaOrder> syncQuery(int status)
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                // Returns at most 20 rows per call (page 1, size 20). Unlike the other methods it
                // has no catch, so database errors reach the caller.
                return client.Queryable<PdaOrder>().Where(it => it.status == status).ToPageList(1, 20);
            }
        }

        private static PdaOrder buildRecord(PdaRequest request)
        {
            PdaOrder order = new PdaOrder
            {
                serial = request.serial
            };
            // Table, waiter and people count come from the body read as a DishOrderBO; the whole
            // body is also kept as serialized text in content.
            DishOrderBO bo = ConvertUtil.toObject<DishOrderBO>(request.body);
            order.device = request.device;
            order.tableId = bo.tableId;
            order.waiter = bo.waiterCode;
            order.status = OrderStatus.CREATE;
            order.peopleNum = bo.peopleNum;
            order.createTime = DateUtil.getNowDateTime();
            order.updateTime = DateUtil.getNowDateTime();
            order.content = ConvertUtil.toString(request.body);
            return order;
        }
    }
}
