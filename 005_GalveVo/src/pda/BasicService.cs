/*
 * Answers the handheld's requests for reference data by passing each one straight to a static
 * query in GalveVo.pda.service. The data covers annotations, annotation types, categories, halls,
 * menus, limited menus, menu notes and tables. No state is kept and no arguments are taken, so the
 * calls can come in any order.
 */
using GalveVo.pda.service;
using PosTunnel.pda;
using PosTunnel.pda.bo;
using System.Collections.Generic;

namespace GalveVo.pda
{
    public class BasicService : IBasicService
    {
        public List<AnnotateBO> loadAnnotate()
        {
           // The result is an empty list, not null, when DbHelper gives no database client.
           return AnnotateService.queryAnnotate();
        }

        public List<AnnotateTypeBO> loadAnnotateType()
        {
            return AnnotateService.queryAnnotateType();
        }

        public List<CategoryBO> loadCategory()
        {
           return CategoryService.queryAll();
        }

        public List<HallBO> loadHall()
        {
            return TableService.queryHall();
        }

        public List<MenuBO> loadLimitMenu()
        {
            return MenuService.queryLimitMenu();
        }

        public List<MenuBO> loadMenu()
        {
          return MenuService.queryAllMenu();
        }

        public List<MenuNoteBO> loadMenuNote()
        {
           return AnnotateService.queryMenuNote();
        }

        public List<TableBO> loadTable()
        {
            return TableService.queryTable();
        }
  

    }
}
