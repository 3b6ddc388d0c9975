/*
 * Offers static paged search, lookup by id, save, bulk insert and delete for KdsUnit rows through
 * SqlSugar. Every method opens its own DbHelper instance inside a using block and disposes it on
 * return, so calls share neither connection nor transaction.
 */
namespace EscortService.escort.service.kds.local {
    using EscortService.escort.constant;
    using SqlSugar;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using ToolsCommon.escort.util;
    using EscortService.escort.service.model.kds;
    using EscortService.escort.service.model;
    public class KdsUnitService {
        static KdsUnitService() {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static List<KdsUnit> query(BaseFilter filter, ref int total) {
            using (var db = DbHelper.getInstance()) {
                var conditions = new List<IConditionalModel>();
                // With no filter or a blank dataLike, the list stays empty and the query matches
                // every row.
                if (Assert.isNotNull(filter) && Assert.isNotBlank(filter.dataLike)) {
                    conditions.Add(new ConditionalModel() { FieldName = "name", ConditionalType = ConditionalType.Like, FieldValue = filter.dataLike }); //like查询
                }


                var query = db.Queryable<KdsUnit>().Where(conditions);
                // Without a filter, page 1 and the default page size are used. total is set to the
                // number of matching rows.
                return query.ToPageList(filter?.pageIndex ?? 1, filter?.pageSize ?? Paged.pageSize, ref total);
            }
        }

        public static KdsUnit query(int id) {
            using (var db = DbHelper.getInstance()) {
                return db.Queryable<KdsUnit>().Where(it => it.id == id).First();
            }
        }

        public static KdsUnit saveOrModify(KdsUnit entry) {
            using (var db = DbHelper.getInstance()) {
                // A positive id means an update by key. Zero or a negative id means an insert,
                // which returns the stored entity.
                if (entry.id > 0) {
                    db.Updateable(entry).ExecuteCommand();
                } else {
                    entry = db.Insertable(entry).ExecuteReturnEntity();
                }
                return entry;
            }
        }

        public static int batchSaveEntitys(List<KdsUnit> list) {
            using (var db = DbHelper.getInstance()) {
                // The result is the affected-row count of the bulk insert.
                return db.Insertable(list).ExecuteCommand();
            }
        }

        public static int remove(int id) {
            using (var db = DbHelper.getInstance()) {
                return db.Deleteable<KdsUnit>().Where(it => it.id == id).ExecuteCommand();
            }
        }

        public static int removeAll() {
            using (var db = DbHelper.getInstance()) {
                // With no Where clause, this delete targets every KdsUnit row.
                return db.Deleteable<KdsUnit>().ExecuteCommand();
            }
        }
    }
}
