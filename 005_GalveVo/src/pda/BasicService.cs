using GalveVo.pda.service;
using PosTunnel.pda;
using PosTunnel.pda.bo;
using System.Collections.Generic;

namespace GalveVo.pda
{
    public class BasicService : IBasicService
    {
        public System.Collections.Generic.List<AnnotateBO> loadAnnotate()
        {
           return AnnotateService.queryAnnotate();
        }

        public System.Collections.Generic.List<AnnotateTypeBO> loadAnnotateType()
        {
            return AnnotateService.queryAnnotateType();
        }

        public System.Collections.Generic.List<CategoryBO> loadCategory()
        {
           return CategoryService.queryAll();
        }

        public System.Collections.Generic.List<HallBO> loadHall()
        {
            return TableService.queryHall();
        }

        public System.Collections.Generic.List<MenuBO> loadLimitMenu()
        {
            return MenuService.queryLimitMenu();
        }

        public System.Collections.Generic.List<MenuBO> loadMenu()
        {
          return MenuService.queryAllMenu();
        }

        public System.Collections.Generic.List<MenuNoteBO> loadMenuNote()
        {
           return AnnotateService.queryMenuNote();
        }

        public System.Collections.Generic.List<TableBO> loadTable()
        {
            return TableService.queryTable();
        }
  

    }
}
