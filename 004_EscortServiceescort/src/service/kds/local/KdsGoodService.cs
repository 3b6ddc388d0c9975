/*
 * Stores and reads KdsGoods rows with SqlSugar, and each method opens and disposes its own
 * connection from DbHelper.getInstance(). The paged query builds its filter from a category code
 * and a partial name, single reads and deletes go by id, and saveOrModify inserts or updates
 * depending on the id.
 */
using EscortService.escort.service.kds.local.filter;
using EscortService.escort.service.model.kds;
using EscortService.escort.constant;
using SqlSugar;
using System.Collections.Generic;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds.local
{
    public class KdsGoodService
    {
        /// <summary>
        /// Runs once, before any static member is first used, and gives LogUtil.init this class's
        /// Type.
        /// </summary>
        static KdsGoodService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// Fills total with the count of all matching goods and returns one page. Each filter field
        /// adds a condition only when it is not blank, and the conditions apply together. For
        /// example, cateCode "A" with dataLike "soup" pages goods in category A whose name matches
        /// "soup". A null filter pages every row from page 1 with Paged.pageSize.
        /// </summary>
        public static List<KdsGoods> query(FoodsFilter filter, ref int total)
        {
            using (var db = DbHelper.getInstance())
            {
                List<IConditionalModel> conModels = new List<IConditionalModel>();
                if (Assert.isNotNull(filter))
                {
                    if (Assert.isNotBlank(filter.cateCode))
                    {
                        conModels.Add(new ConditionalModel() { FieldName = "cateCode", ConditionalType = ConditionalType.Equal, FieldValue = filter.cateCode });
                    }
                    if (Assert.isNotBlank(filter.dataLike))
                    {
                        conModels.Add(new ConditionalModel() { FieldName = "name", ConditionalType = ConditionalType.Like, FieldValue = filter.dataLike });
                    }
                }
                return db.Queryable<KdsGoods>().Where(conModels).ToPageList(filter?.pageIndex ?? 1, filter?.pageSize ?? Paged.pageSize, ref total);
            }
        }
        public static KdsGoods query(int id)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Queryable<KdsGoods>().Where(it => it.id == id).First();
            }
        }
        public static KdsGoods saveOrModify(KdsGoods entry)
        {
            using (var db = DbHelper.getInstance())
            {
                // An id above zero updates that row. Otherwise the entry is inserted, and the
                // returned entity replaces it.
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

        public static int batchSaveEntitys(List<KdsGoods> list)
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
                return db.Deleteable<KdsGoods>().Where(it => it.id == id).ExecuteCommand();
            }
        }

        public static int removeAll()
        {
            using (var db = DbHelper.getInstance())
            {
                // There is no condition, so every goods row is removed.
                return db.Deleteable<KdsGoods>().ExecuteCommand();
            }
        }
    }
}
