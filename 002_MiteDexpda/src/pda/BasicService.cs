/*
 * Answers the handheld's reference-data requests through IBasicService by handing each call to a
 * FoodService or TableService filter method and returning that list as is. The only extra work is
 * in loadMenuNote, which logs the serialized note list before returning it.
 */
using MiteDex.pda.service;
using PosTunnel.pda;
using PosTunnel.pda.bo;
using System.Collections.Generic;

namespace MiteDex.pda
{
    public class BasicService : IBasicService
    {
        public List<AnnotateBO> loadAnnotate()
        {
            return FoodService.filterNote();
        }

        public List<AnnotateTypeBO> loadAnnotateType()
        {
            return FoodService.filterNoteType();
        }

        public List<CategoryBO> loadCategory()
        {
            return FoodService.filterCategory();
        }

        public List<HallBO> loadHall()
        {
            return TableService.filterHall();
        }

        /// <summary>
        /// The limited menu is the list from FoodService.filterSold, not a filtered copy of
        /// loadMenu's result.
        /// </summary>
        public List<MenuBO> loadLimitMenu()
        {
            return FoodService.filterSold();
        }

        public List<MenuBO> loadMenu()
        {
            return FoodService.filterMenu();
        }

        public List<MenuNoteBO> loadMenuNote()
        {
            List<MenuNoteBO> result = FoodService.filterMenuNote();
            // ConvertUtil.toString serializes the whole list into the log line, so a large note
            // list makes a long log entry.
            ToolsCommon.escort.util.LogUtil.info("备注：：："+ToolsCommon.escort.util.ConvertUtil.toString(result));
            return result;
        }

        public List<TableBO> loadTable()
        {
            return TableService.filterTable();
        }
    }
}
