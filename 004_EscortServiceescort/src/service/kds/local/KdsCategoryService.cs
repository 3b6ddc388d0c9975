/*
 * Stores KDS category settings in the local database through SqlSugar. Each method opens its own
 * client from DbHelper and disposes it with using. Besides query, save and delete helpers,
 * pluginBatchSave mirrors the category list from the KDS basic-data plugin into the table. New
 * codes are inserted enabled, known codes get their name refreshed, and codes the plugin no longer
 * reports are deleted. The code column holds the plugin's category id.
 */
using EscortService.escort.constant;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EscortService.escort.service.model.kds;
using EscortService.escort.service.kds.plugin;
using ToolsCommon.escort.util;
using PosTunnel.kds.bo;

namespace EscortService.escort.service.kds.local
{
    public class KdsCategoryService
    {
        static KdsCategoryService()
        {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public static List<KdsCategory> query(BaseFilter filter, ref int total)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                List<IConditionalModel> conModels = new List<IConditionalModel>();
                if (Assert.isNotNull(filter) && Assert.isNotBlank(filter.dataLike))
                {
                    conModels.Add(new ConditionalModel() { FieldName = "name", ConditionalType = ConditionalType.Like, FieldValue = filter.dataLike });
                }
                // Paging defaults to page 1 and Paged.pageSize when filter is null. dataLike adds
                // a LIKE condition on name, and total receives the full match count from
                // ToPageList.
                return db.Queryable<KdsCategory>().Where(conModels).ToPageList(filter?.pageIndex ?? 1, filter?.pageSize ?? Paged.pageSize, ref total);
            }
        }

        public static List<KdsCategory> query()
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Queryable<KdsCategory>().ToList();
            }
        }

        public static List<KdsCategory> queryValid()
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                // Only enabled rows are returned. KdsTvOrderService builds its screen mapping from
                // this list.
                return db.Queryable<KdsCategory>().Where(it => it.enable == true).ToList();
            }
        }

        public static KdsCategory query(int id)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Queryable<KdsCategory>().Where(it => it.id == id).First();
            }
        }

        public static KdsCategory saveOrModify(KdsCategory entry)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                // An id above zero means an existing row to update. Otherwise the row is inserted,
                // and the returned entity replaces the argument.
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

        /**
         * 从接口获取字典项，并写入至本地，用于扩展
         */
        public static void pluginBatchSave(out String error)
        {
            List<KdsCategoryBO> list = KdsBasicDataService.getInstance().loadCategory(out error);
            // A plugin error returns at once with that error and leaves the table unchanged.
            if (Assert.isNotBlank(error))
            {
                return;
            }
            try
            {
                using (SqlSugarClient db = DbHelper.getInstance())
                {
                    List<KdsCategory> addList = new List<KdsCategory>();
                    List<KdsCategory> updateList = new List<KdsCategory>();
                    List<String> savedCateCodes = db.Queryable<KdsCategory>().Select(it => it.code).ToList();
                    // Existing rows are matched by code. id is parsed from the same string, so a
                    // non-numeric id throws FormatException before any write; the catch then
                    // reports it through error.
                    foreach (KdsCategoryBO kdsCategoryBO in list)
                    {
                            if(savedCateCodes.Contains(kdsCategoryBO.id))
                            {
                                updateList.Add(new KdsCategory()
                                {
                                    id = int.Parse(kdsCategoryBO.id),
                                    code = kdsCategoryBO.id,
                                    name = kdsCategoryBO.name,
                                });
                            }
                            else
                            {
                                addList.Add(new KdsCategory()
                                {
                                    id = int.Parse(kdsCategoryBO.id),
                                    code = kdsCategoryBO.id,
                                    name = kdsCategoryBO.name,
                                    enable = true,
                                });
                            }
                    }
                    // 写入
                    if (Assert.nonEmpty(addList))
                    {
                        db.Insertable(addList).ExecuteCommand();
                    }
                    if(Assert.nonEmpty(updateList))
                    {
                        // IgnoreColumns(true) tells SqlSugar to leave null-valued properties out
                        // of the update, so those columns keep their stored values.
                        db.Updateable(updateList).IgnoreColumns(true).ExecuteCommand();
                    }
                    // 删除平台不存在的
                    if (Assert.nonEmpty(list))
                    {
                        List<string> cateCodes = list.Select(it => it.id).Distinct().ToList();
                        db.Deleteable<KdsCategory>().Where(it => !cateCodes.Contains(it.code)).ExecuteCommand();
                    }
                }
            }
            catch (Exception e)
            {
                error = "菜品扩展配置初始化失败";
                LogUtil.error("写入菜品扩展配置异常", e);
            }
        }

        //批量插入实体(速度快)
        public static int batchSaveEntitys(List<KdsCategory> list)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Insertable(list).ExecuteCommand();
            }
        }

        public static int remove(int id)
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                return db.Deleteable<KdsCategory>().Where(it => it.id == id).ExecuteCommand();
            }
        }

        public static int removeAll()
        {
            using (SqlSugarClient db = DbHelper.getInstance())
            {
                // Has no condition, so every row is deleted.
                return db.Deleteable<KdsCategory>().ExecuteCommand();
            }
        }

    }
}
