/*
 * Fetches base data from a loaded IBasicService plugin and returns it with an error string instead
 * of throwing: menu items, limited menu items, categories, annotations, halls and tables.
 * getInstance must be called first. It keeps one shared instance and, on each call, asks
 * PluginBaseService for a new plugin object that replaces the static basicService used by all load
 * methods. Menu lists pass through buildMenu, which fills search codes from each name, and
 * buildCateMenu joins categories with their menus. Each load method logs its error text and result
 * in a finally block.
 */
namespace EscortService.escort.service.pda.plugin
{
    using EscortService.escort.util;
    using PosTunnel.pda;
    using PosTunnel.pda.bo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using ToolsCommon.escort.util;

    public class BasicDataService : PluginBaseService
    {
        /// <summary>
        /// Shared by every getInstance caller; created on the first call and not replaced
        /// afterwards.
        /// </summary>
        private static BasicDataService INSTANCE;
        /// <summary>
        /// Static, so a plugin object set by any getInstance call is used through every reference
        /// to the instance. It stays null until a plugin load succeeds.
        /// </summary>
        private static IBasicService basicService;

        static BasicDataService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// If the plugin cannot be created, the error is only logged and the instance is returned
        /// with the previous basicService, which may still be null. The load methods then report
        /// that as an error instead of throwing. A created object that is not an IBasicService also
        /// becomes null through the as cast, with the same effect.
        /// </summary>
        public static BasicDataService getInstance()
        {
            if (Assert.isNull(INSTANCE))
            {
                INSTANCE = new BasicDataService();
            }
            string error = "";
            object instance = PluginBaseService.createInstance("BasicService", out error);
            if (Assert.isNotBlank(error))
            {
                LogUtil.error(error);
                return INSTANCE;
            }
            basicService = instance as IBasicService;
            return INSTANCE;
        }

        /// <summary>
        /// Each item gets quickCode and firstLetter derived from its name. The list then goes to
        /// MenuService.buildMenus, whose return value and error replace the list and error here. A
        /// null list is returned as null with an empty error.
        /// </summary>
        private List<MenuBO> buildMenu(List<MenuBO> list, out string error)
        {
            error = "";
            if (Assert.isNotNull(list))
            {
                list.ForEach(it =>
                {
                    it.quickCode = ChineseUtil.createQuickCode(it.name);
                    it.firstLetter = ChineseUtil.createFirstLetter(it.name);
                });
                list = MenuService.buildMenus(list, out error);
            }
            return list;
        }

        /// <summary>
        /// Pattern shared by all load methods: error is empty on success, gets one fixed message
        /// when no plugin is loaded and another when a call throws. The returned list is null when
        /// no plugin is loaded or the plugin call itself throws. The finally block logs the error
        /// in brackets, followed by the serialized result.
        /// </summary>
        public List<MenuBO> loadMenu(out string error)
        {
            error = "";
            List<MenuBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadMenu();
                    // An error from MenuService is passed out even though the list is still
                    // returned.
                    list = this.buildMenu(list, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载菜品：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }

        /// <summary>
        /// Same flow as loadMenu, but for the plugin's limited menu list, which also goes through
        /// buildMenu.
        /// </summary>
        public List<MenuBO> loadLimitMenu(out string error)
        {
            error = "";
            List<MenuBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadLimitMenu();
                    list = this.buildMenu(list, out error);
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载售罄：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }

        /// <summary>
        /// Categories come back exactly as the plugin returns them, without buildMenu processing.
        /// </summary>
        public List<CategoryBO> loadCategory(out string error)
        {
            error = "";
            List<CategoryBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadCategory();
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载类别：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }

        /// <summary>
        /// Maps each category to its menu items by matching MenuBO.categoryId to CategoryBO.id.
        /// Example: categories A (id 1) and B (id 2), with menus m1 and m2 in 1 and m3 in 3, give
        /// {A: [m1, m2]}. B has no items, so it is left out, and m3 matches no category, so it is
        /// dropped.
        /// </summary>
        public Dictionary<CategoryBO, List<MenuBO>> buildCateMenu(out string error)
        {
            error = "";
            Dictionary<CategoryBO, List<MenuBO>> dictionary = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    // Built separately and assigned to dictionary only after grouping completes.
                    // An exception therefore leaves the returned value null, while a null category
                    // or menu list gives an empty map.
                    Dictionary<CategoryBO, List<MenuBO>> result = 
                        new Dictionary<CategoryBO, List<MenuBO>>();
                    List<CategoryBO> list = basicService.loadCategory();
                    if (Assert.isNotNull(list))
                    {
                        List<MenuBO> menus = basicService.loadMenu();
                        // Menus go through buildMenu first, so its error text can be returned
                        // together with a non-null map.
                        menus = this.buildMenu(menus, out error);
                        if (Assert.isNotNull(menus))
                        {
                            // Grouping once turns each category lookup into a dictionary hit
                            // instead of a scan over all menus.
                            Dictionary<string, List<MenuBO>> menuGroups = (from it in menus
                                                                          group it by it.categoryId).ToDictionary(it => it.Key, it => it.ToList());
                            foreach (CategoryBO category in list)
                            {
                                if (menuGroups.ContainsKey(category.id))
                                {
                                    result[category] = menuGroups[category.id];
                                }
                            }
                        }
                    }
                    dictionary = result;
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载类别菜品组装数据：{1}", error, ConvertUtil.toString(dictionary)));
            }
            return dictionary;
        }

        /// <summary>
        /// loadAnnotateType, loadAnnotate, loadMenuNote, loadHall and loadTable follow
        /// loadCategory: one plugin call, no further processing, and the same error and logging
        /// rules.
        /// </summary>
        public List<AnnotateTypeBO> loadAnnotateType(out string error)
        {
            error = "";
            List<AnnotateTypeBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadAnnotateType();
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载注释类别数据：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }

        public List<AnnotateBO> loadAnnotate(out string error)
        {
            error = "";
            List<AnnotateBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadAnnotate();
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载注释数据：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }

        public List<MenuNoteBO> loadMenuNote(out string error)
        {
            error = "";
            List<MenuNoteBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadMenuNote();
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载菜品注释数据：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }

        public List<HallBO> loadHall(out string error)
        {
            error = "";
            List<HallBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadHall();
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载餐桌类别数据：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }

        public List<TableBO> loadTable(out string error)
        {
            error = "";
            List<TableBO> list = null;
            try
            {
                if (Assert.isNotNull(basicService))
                {
                    list = basicService.loadTable();
                }
                else
                {
                    error = "实例化对象为空";
                }
            }
            catch (Exception exception)
            {
                error = "调用接口异常";
                LogUtil.error(error, exception);
            }
            finally
            {
                LogUtil.info(string.Format("[{0}]加载餐桌数据：{1}", error, ConvertUtil.toString(list)));
            }
            return list;
        }
    }
}
