/*
 * Declares loaders for PDA reference data: full and limited menus, categories, annotation types,
 * annotations, menu notes, halls and tables.
 */
using System.Collections.Generic;
using PosTunnel.pda.bo;

namespace PosTunnel.pda
{
    public interface IBasicService
    {
        List<MenuBO> loadMenu();

        List<MenuBO> loadLimitMenu();

        List<CategoryBO> loadCategory();

        List<AnnotateTypeBO> loadAnnotateType();

        List<AnnotateBO> loadAnnotate();

        List<MenuNoteBO> loadMenuNote();

        List<HallBO> loadHall();

        List<TableBO> loadTable();
    }
}
