/*
 * Stores and reads KdsDevice rows through SqlSugar, and each method uses its own short-lived
 * connection from DbHelper.getInstance(). Devices can be listed as a page filtered by type, as a
 * whole list filtered by type or by code, or read one at a time by id. The string lookups match
 * exactly rather than with Like. A blank argument drops the condition, so they return all devices
 * instead of none.
 */
using EscortService.escort.service.kds.local.filter;
using EscortService.escort.service.model.kds;
using EscortService.escort.constant;
using SqlSugar;
using System.Collections.Generic;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds.local
{
    public class KdsDeviceService
    {
        /// <summary>
        /// Runs once, before the first use of any static member, and hands this class's Type to
        /// LogUtil.init.
        /// </summary>
        static KdsDeviceService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }
        /// <summary>
        /// Sets total to the full number of matching devices and returns only the requested page.
        /// An empty condition list, from a null filter or a blank type, matches every device. A
        /// null filter means page 1 with Paged.pageSize.
        /// </summary>
        public static List<KdsDevice> query(DeviceFilter filter, ref int total)
        {
            using (var db = DbHelper.getInstance())
            {
                List<IConditionalModel> conModels = new List<IConditionalModel>();
                if (Assert.isNotNull(filter) && Assert.isNotBlank(filter.type))
                {
                    conModels.Add(new ConditionalModel() { FieldName = "type", ConditionalType = ConditionalType.Equal, FieldValue = filter.type });
                }
                return db.Queryable<KdsDevice>().Where(conModels).ToPageList(filter?.pageIndex ?? 1, filter?.pageSize ?? Paged.pageSize, ref total);
            }
        }
        /// <summary>
        /// Unpaged, exact match on type. For example, query("") or query(null) leaves conModels
        /// empty and returns the whole device table.
        /// </summary>
        public static List<KdsDevice> query(string type)
        {
            using (var db = DbHelper.getInstance())
            {
                List<IConditionalModel> conModels = new List<IConditionalModel>();
                if (Assert.isNotBlank(type))
                {
                    conModels.Add(new ConditionalModel() { FieldName = "type", ConditionalType = ConditionalType.Equal, FieldValue = type });
                }
                return db.Queryable<KdsDevice>().Where(conModels).ToList();
            }
        }
        /// <summary>
        /// Returns a list rather than one device because nothing here makes code unique. A blank
        /// code returns every device.
        /// </summary>
        public static List<KdsDevice> queryCode(string code)
        {
            using (var db = DbHelper.getInstance())
            {
                List<IConditionalModel> conModels = new List<IConditionalModel>();
                if (Assert.isNotBlank(code))
                {
                    conModels.Add(new ConditionalModel() { FieldName = "code", ConditionalType = ConditionalType.Equal, FieldValue = code });
                }
                return db.Queryable<KdsDevice>().Where(conModels).ToList();
            }
        }
        public static KdsDevice query(int id)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Queryable<KdsDevice>().Where(it => it.id == id).First();
            }
        }
        public static KdsDevice saveOrModify(KdsDevice entry)
        {
            using (var db = DbHelper.getInstance())
            {
                // An id above zero is updated. Any other id is inserted, and entry is replaced by
                // the returned entity so the caller sees the stored row.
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

        public static int batchSaveEntitys(List<KdsDevice> list)
        {
            using (var db = DbHelper.getInstance())
            {
                // All rows in the list go in one Insertable call; the result is the inserted row
                // count.
                return db.Insertable(list).ExecuteCommand();
            }
        }
        public static int remove(int id)
        {
            using (var db = DbHelper.getInstance())
            {
                return db.Deleteable<KdsDevice>().Where(it => it.id == id).ExecuteCommand();
            }
        }

        public static int removeAll()
        {
            using (var db = DbHelper.getInstance())
            {
                // Deletes every device row, since no condition is applied.
                return db.Deleteable<KdsDevice>().ExecuteCommand();
            }
        }
    }
}
