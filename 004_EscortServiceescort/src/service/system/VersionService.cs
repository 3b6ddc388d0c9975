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

        public static void saveOrModify(SysVersion verion)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                if (verion.id > 0)
                {
                    db.Updateable<SysVersion>(verion).ExecuteCommand();
                }
                else
                {
                    SysVersion v = db.Queryable<SysVersion>().Where(it => it.type.Equals(verion.type)).First();
                    if (Assert.isNull(v))
                    {
                        db.Insertable<SysVersion>(verion).ExecuteCommand();
                    }
                    else
                    {
                        verion.id = v.id;
                        db.Updateable<SysVersion>(verion).ExecuteCommand();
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

        public static int remove(int id)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Deleteable<SysVersion>().Where(it => it.id == id).ExecuteCommand();
            }
        }

    }
}
