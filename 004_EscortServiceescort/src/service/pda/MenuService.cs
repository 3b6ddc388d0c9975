/*
 * Maintains per-dish PDA limits in PdaMenu, keyed by the menu id from BasicDataService. batchSave
 * brings the table in line with the current menu, and query and buildMenus copy each stored
 * dishMinNum and dishMaxNum onto the loaded MenuBO objects. saveOrModify and queryByMenuId edit or
 * read one record.
 */
using EscortService.escort.service.model.pda;
using EscortService.escort.service.pda.plugin;
using PosTunnel.pda.bo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.pda
{
    /// <summary>
    /// 菜品扩展
    /// </summary>
    public class MenuService
    {
        static MenuService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 菜品查询
        /// </summary>
        public static List<MenuBO> query(out string error)
        {
            List<MenuBO> dataList = BasicDataService.getInstance().loadMenu(out error);
            if (Assert.isBlank(error)) {
                // buildMenus writes its own error through the out parameter, replacing the
                // loader's blank value.
                return buildMenus(dataList, out error);
            }
            return dataList;
        }



        private static Dictionary<string, PdaMenu> queryDict(out string error)
        {
            error = "";
            Dictionary<string, PdaMenu> dict = new Dictionary<string, PdaMenu>();
            using (var client = DbHelper.getInstance())
            {
                List<PdaMenu> dbList = client.Queryable<PdaMenu>().ToList();
                if (Assert.nonEmpty(dbList))
                {
                    // ToDictionary throws on a repeated menuId, so the table must hold one row per
                    // dish.
                    dict = dbList.ToDictionary(it => it.menuId, it => it);
                }
                return dict;
            }
        }





        public static List<MenuBO> buildMenus(List<MenuBO> list, out string error)
        {
            Dictionary<string, PdaMenu> dict = queryDict(out error);
            // With no stored rows the list comes back unchanged. Dishes without a matching row
            // also keep their original limits.
            if (Assert.nonEmpty(dict))
            {
                foreach (MenuBO bo in list)
                {
                    if (dict.ContainsKey(bo.id))
                    {
                        // The MenuBO objects are modified in place, so the caller's list and the
                        // returned list are the same instance.
                        PdaMenu record = dict[bo.id];
                        bo.dishMinNum = record.dishMinNum;
                        bo.dishMaxNum = record.dishMaxNum;
                    }
                }
            }
            return list;
        }


        /// <summary>
        /// 菜品保存
        /// </summary>
        public static void saveOrModify(PdaMenu record)
        {
            if (Assert.isBlank(record.menuId))
            {
                LogUtil.info("菜品编码为空，不予处理");
                return;
            }
            using (var client = DbHelper.getInstance())
            {
                // A positive id updates that row directly without looking up menuId. Otherwise
                // menuId decides between insert and update.
                if (record.id > 0)
                {
                    client.Updateable<PdaMenu>(record).ExecuteCommand();
                    return;
                }
                PdaMenu oldRecord = client.Queryable<PdaMenu>().Where(it => it.menuId.Equals(record.menuId)).First();
                if (Assert.isNull(oldRecord))
                {
                    client.Insertable<PdaMenu>(record).ExecuteCommand();
                    return;
                }
                record.id = oldRecord.id;
                client.Updateable<PdaMenu>(record).ExecuteCommand();
            }
        }




        public static PdaMenu queryByMenuId(string menuId)
        {
            using (var client = DbHelper.getInstance())
            {
                return client.Queryable<PdaMenu>().Where(it => it.menuId.Equals(menuId)).First();
            }
        }



        public static void batchSave(out string error)
        {
            // A load error is passed through unchanged, and nothing is written.
            List<MenuBO> menuList = BasicDataService.getInstance().loadMenu(out error);
            if (Assert.isNotBlank(error))
            {
                return;
            }
            try
            {

                using (var client = DbHelper.getInstance())
                {
                    List<PdaMenu> menuInsertList = new List<PdaMenu>();
                    List<string> menuIds = client.Queryable<PdaMenu>().Select(it => it.menuId).ToList();
                    foreach (MenuBO bo in menuList)
                    {
                        // Example: stored ids {A, B} and a loaded menu {B, C} insert C with both
                        // limits set to -1, and the delete below removes A.
                        if (Assert.isEmpty(menuIds) || !menuIds.Contains(bo.id))
                        {
                            menuInsertList.Add(new PdaMenu()
                            {
                                menuId = bo.id
                                    ,
                                dishMinNum = -1
                                    ,
                                dishMaxNum = -1
                            });
                        }
                        
                    }
                    if (Assert.nonEmpty(menuInsertList))
                    {
                        client.Insertable<PdaMenu>(menuInsertList).ExecuteCommand();
                    }
                    // The delete only runs for a non-empty menu, so an empty load never clears the
                    // table.
                    if (Assert.nonEmpty(menuList))
                    {
                        List<string> dbMenuIds = menuList.Select(it => it.id).Distinct().ToList();
                        // Removes rows whose menuId is absent from the loaded menu. Distinct only
                        // shortens the id list.
                        client.Deleteable<PdaMenu>().Where(it =>!dbMenuIds.Contains(it.menuId)).ExecuteCommand();
                    }
                   
                }
            }
            catch (Exception ex)
            {
                // Database failures are reported through error instead of being thrown, in the
                // same way a load error returns early above.
                error = "菜品扩展配置初始化失败";
                LogUtil.error("写入菜品扩展配置异常", ex);
            }
        }
    }
}
