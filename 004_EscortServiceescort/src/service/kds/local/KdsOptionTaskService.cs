/*
 * Records operations on orders as KdsOptionTask rows. Each row is keyed in practice by the pair of
 * orderId and optionType rather than by id. Each method opens and disposes its own connection from
 * DbHelper.getInstance(). saveOrModify stamps createTime on every save, and queryDescFirst reads
 * that stamp to find the latest positive operation on an order.
 */
using EscortService.escort.service.kds.local;
using EscortService.escort.service.model.kds;
using SqlSugar;
using System;
using System.Collections.Generic;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds.local
{
    public class KdsOptionTaskService
    {
        /// <summary>
        /// Runs once, before the first static use, and gives LogUtil.init this class's Type.
        /// </summary>
        static KdsOptionTaskService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }
        public static List<KdsOptionTask> query(String orderId)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Queryable<KdsOptionTask>().Where(it => it.orderId == orderId).ToList();
            }
        }

        /// <summary>
        /// Takes the row with the newest createTime among this order's rows with optionType above
        /// zero. Because saving refreshes createTime, if types 1 and then 2 are saved and then type
        /// 1 is saved again, type 1 is returned.
        /// </summary>
        public static KdsOptionTask queryDescFirst(String orderId)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Queryable<KdsOptionTask>().Where(it => it.orderId == orderId && it.optionType>0).OrderBy(it => it.createTime, OrderByType.Desc).First();
            }
        }
        public static List<KdsOptionTask> query(String orderId,int optionType)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Queryable<KdsOptionTask>().Where(it => it.orderId == orderId && it.optionType == optionType).ToList();
            }
        }
        public static KdsOptionTask saveOrModify(KdsOptionTask entry)
        {
            using (var db = DbHelper.getInstance())
            {
                // Looks up an existing row with the same order and type. If one is found, its id
                // is copied onto entry and that row is overwritten, so repeated saves keep a
                // single row per pair.
                KdsOptionTask bo = db.Queryable<KdsOptionTask>().Where(it => it.orderId == entry.orderId && it.optionType==entry.optionType).First();
                // The time is set before both branches, so an update also moves the row's
                // createTime forward.
                entry.createTime = DateUtil.nowDateTime();
                if (Assert.isNotNull(bo))
                {
                    entry.id= bo.id;
                    db.Updateable(entry).ExecuteCommand();
                }
                else
                {
                    entry = db.Insertable(entry).ExecuteReturnEntity();
                }
            }
            return entry;
        }
        public static int remove(int id)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Deleteable<KdsOptionTask>().Where(it => it.id == id).ExecuteCommand();
            }
        }

        public static int removeAll()
        {
            using (var db = DbHelper.getInstance())
            {
                // No condition is applied, so every option task row is deleted.
                return db.Deleteable<KdsOptionTask>().ExecuteCommand();
            }
        }
    }
}
