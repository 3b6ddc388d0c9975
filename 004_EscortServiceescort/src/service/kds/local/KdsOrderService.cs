/*
 * Stores and reads KdsOrder rows through SqlSugar, and each method opens its own connection from
 * DbHelper.getInstance() and disposes it before returning. The paged query can match orders by
 * tableName, single reads and deletes go by id, and saveOrModify inserts or updates depending on
 * the entry's id.
 */
using EscortService.escort.service.kds.local;
using EscortService.escort.service.model.kds;
using EscortService.escort.constant;
using SqlSugar;
using System.Collections.Generic;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds.local
{
    public class KdsOrderService
    {
        /// <summary>
        /// Runs once, before any static member is first used, and passes this class's Type to
        /// LogUtil.init.
        /// </summary>
        static KdsOrderService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// Returns one page and sets total to the count of every matching order. The Like condition
        /// is on tableName, not an order field. A null filter or blank dataLike pages all orders,
        /// from page 1 with Paged.pageSize when the filter is null.
        /// </summary>
        public static List<KdsOrder> query(BaseFilter filter, ref int total)
        {
            using (var db = DbHelper.getInstance())
            {
                List<IConditionalModel> conModels = new List<IConditionalModel>();
                if (Assert.isNotNull(filter) && Assert.isNotBlank(filter.dataLike))
                {
                    conModels.Add(new ConditionalModel() { FieldName = "tableName", ConditionalType = ConditionalType.Like, FieldValue = filter.dataLike });
                }
                return db.Queryable<KdsOrder>().Where(conModels).ToPageList(filter?.pageIndex ?? 1, filter?.pageSize ?? Paged.pageSize, ref total);
            }
        }
        public static KdsOrder query(int id)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Queryable<KdsOrder>().Where(it => it.id == id).First();
            }
        }
        public static KdsOrder saveOrModify(KdsOrder entry)
        {
            using (var db = DbHelper.getInstance())
            {
                // An id above zero updates the row. Otherwise the entry is inserted, and the
                // returned stored entity is what the caller receives.
                if (entry.id > 0)
                {
                    db.Updateable(entry).ExecuteCommand();
                }
                else
                {
                    entry = db.Insertable(entry).ExecuteReturnEntity();
                }
            }
            return entry;
        }

        public static int batchSaveEntitys(List<KdsOrder> list)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Insertable(list).ExecuteCommand();
            }
        }
        public static int remove(int id)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Deleteable<KdsOrder>().Where(it => it.id == id).ExecuteCommand();
            }
        }

        public static int removeAll()
        {
            using (var db = DbHelper.getInstance())
            {
                // Deletes every order row, since there is no Where clause.
                return db.Deleteable<KdsOrder>().ExecuteCommand();
            }
        }
    }
}
