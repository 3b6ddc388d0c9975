/*
 * CRUD over SysVersion rows, identified by id, with new records deduplicated by type. query pages
 * results with an optional name match, and saveOrModify decides between update and insert.
 */
using EscortService.escort.service.model;
using EscortService.escort.service.model.system;
using EscortService.escort.constant;
using SqlSugar;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.system
{
    public class VersionService : BaseService
    {
        static VersionService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// A missing filter or blank dataLike adds no condition; otherwise name is matched with
        /// ConditionalType.Like. A null filter falls back to page 1 and Paged.pageSize, and total
        /// receives the full count for the condition.
        /// </summary>
        public static List<SysVersion> query(BaseFilter filter,ref int total)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                List<IConditionalModel> conditionalModels = new List<IConditionalModel>();
                if (Assert.isNotNull(filter) && Assert.isNotBlank(filter.dataLike))
                {
                    conditionalModels.Add(new ConditionalModel { FieldName = "name", ConditionalType = ConditionalType.Like, FieldValue = filter.dataLike });
                }
                return db.Queryable<SysVersion>().Where(conditionalModels).ToPageList(filter?.pageIndex ?? 1, filter?.pageSize ?? Paged.pageSize, ref total);
            }
        }

        public static void saveOrModify(SysVersion version)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                // A positive id updates that row by key, writing every column. Id 0 first looks
                // for a row with the same type and, if one is found, takes over its id, so this
                // path creates at most one row per type.
                if (version.id > 0)
                {
                    db.Updateable<SysVersion>(version).ExecuteCommand();
                }
                else
                {
                    SysVersion v = db.Queryable<SysVersion>().Where(it => it.type.Equals(version.type)).First();
                    if (Assert.isNull(v))
                    {
                        db.Insertable<SysVersion>(version).ExecuteCommand();
                    }
                    else
                    {
                        version.id = v.id;
                        db.Updateable<SysVersion>(version).ExecuteCommand();
                    }
                }
            }
        }

        public static SysVersion query(int id)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Queryable<SysVersion>().Where(it => it.id == id).First();
            }
        }

        
        public static SysVersion queryVersion(string type)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Queryable<SysVersion>().Where(it => it.type.Equals(type)).First();
            }
        }

        /// <summary>
        /// Returns the number of rows deleted, which is 0 when the id is unknown.
        /// </summary>
        public static int remove(int id)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Deleteable<SysVersion>().Where(it => it.id == id).ExecuteCommand();
            }
        }

    }
}
