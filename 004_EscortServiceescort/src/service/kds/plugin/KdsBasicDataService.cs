/*
 * Gives access to the KDS basic-data plugin for menu, categories, halls, tables and users.
 * getInstance keeps one shared wrapper, but on every call it resolves the plugin object named
 * KdsBasicService again and stores it in the static service field. Each public load method passes
 * its matching parameterless private method, with its out error, to executeMethod from
 * PluginBaseService. The private methods simply call the plugin.
 */
using EscortService.escort.service.pda.plugin;
using PosTunnel.kds;
using PosTunnel.kds.bo;
using PosTunnel.pda;
using System;
using System.Collections.Generic;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.kds.plugin
{
    public class KdsBasicDataService : PluginBaseService
    {

        private static KdsBasicDataService INSTANCE;

        private static IKdsBasicService service;

        static KdsBasicDataService()
        {
            LogUtil.init(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public static KdsBasicDataService getInstance()
        {
            if (Assert.isNull(INSTANCE))
            {
                INSTANCE = new KdsBasicDataService();
            }
            // If createInstance reports an error, the error is only logged. service keeps whatever
            // an earlier call stored, or null.
            string error = "";
            object obj = createInstance("KdsBasicService", out error);
            if (Assert.isNotBlank(error))
            {
                LogUtil.error(error);
            }
            else
            {
                // as yields null for an object that does not implement IKdsBasicService.
                service = obj as IKdsBasicService;
            }

            return INSTANCE;
        }


        public List<KdsMenuBO> loadMenu(out String error)
        {
            // The method group loadMenu binds to the parameterless private overload, because the
            // public one takes an out parameter. The same holds for the other four loaders.
            return executeMethod<KdsMenuBO>(out error, service, loadMenu);
        }

        public List<KdsCategoryBO> loadCategory(out String error)
        {
            return executeMethod<KdsCategoryBO>(out error, service, loadCategory);
        }

        public List<KdsHallBO> loadHall(out String error)
        {
            return executeMethod<KdsHallBO>(out error, service, loadHall);
        }

        public List<KdsTableBO> loadTable(out String error)
        {
            return executeMethod<KdsTableBO>(out error, service, loadTable);
        }

        public List<KdsUserBO> loadUsers(out String error)
        {
            return executeMethod<KdsUserBO>(out error, service, loadUsers);
        }

        private List<KdsMenuBO> loadMenu()
        {
            return service.loadMenu();
        }

        private List<KdsCategoryBO> loadCategory()
        {
            return service.loadCategory();
        }

        private List<KdsHallBO> loadHall()
        {
            return service.loadHall();
        }

        private List<KdsTableBO> loadTable()
        {
            return service.loadTable();
        }

        private List<KdsUserBO> loadUsers()
        {
            return service.loadUsers();
        }
    }
}
