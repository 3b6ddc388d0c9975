/*
 * Turns the data cached by FoodHttpService into BO lists. Each public filter method loads through
 * FoodHttpService; on an error it logs and returns an empty list, otherwise it maps one tuple
 * member through a private converter. Type ids are strings: 0, 20 and 30, as listed by
 * filterNoteType. Categories are tagged 30 and making methods 20. Menu-note links resolve note
 * names to item ids through the note dictionary.
 */
using System.Collections.Generic;
using MiteDex.pda.dto;
using MiteDex.pda.response.food;
using MiteDex.pda.response.note;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;

namespace MiteDex.pda.service
{
    public class FoodService
    {
        static FoodService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        public static List<CategoryBO> filterCategory()
        {
            string error = "";
            var tuple = FoodHttpService.httpLoadFood(out error);
            // Any non-blank error gives an empty result, even though a cached tuple came back.
            // This includes an error from the note refresh that httpLoadFood chains.
            if (Assert.isNotBlank(error) || Assert.isNull(tuple))
            {
                LogUtil.info("组装类别失败：" + error);
                return new List<CategoryBO>();
            }

            return convertCate(tuple.first);
        }

        public static List<MenuBO> filterMenu()
        {
            string error = "";
            var tuple = FoodHttpService.httpLoadFood(out error);
            if (Assert.isNotBlank(error) || Assert.isNull(tuple))
            {
                LogUtil.info("组装菜品失败：" + error);
                return new List<MenuBO>();
            }

            return convertMenu(tuple.second);
        }

        public static List<MenuNoteBO> filterMenuNote()
        {
            string error = "";
            var tuple = FoodHttpService.httpLoadFood(out error);
            if (Assert.isNotBlank(error) || Assert.isNull(tuple))
            {
                LogUtil.info("组装做法失败：" + error);
                return new List<MenuNoteBO>();
            }

            // The error from convertMenuNote is not checked here, so a failed note lookup still
            // returns links that use names as ids.
            return convertMenuNote(tuple.third, out error);
        }

        /// <summary>
        /// Maps each category to a BO tagged with type id 30; a null list yields an empty list.
        /// </summary>
        private static List<CategoryBO> convertCate(List<CategoryDTO> dtos)
        {
            List<CategoryBO> cateBos = new List<CategoryBO>();
            if (Assert.isNotNull(dtos))
            {
                foreach (CategoryDTO cate in dtos)
                {
                    cateBos.Add(new CategoryBO
                    {
                        id = cate.foodCategoryCode,
                        name = cate.foodCategoryName,
                        annotateTypeId = "30"
                    });
                }
            }

            return cateBos;
        }

        private static List<MenuBO> convertMenu(List<MenuDTO> dtos)
        {
            List<MenuBO> menuBos = new List<MenuBO>();
            if (Assert.isNotNull(dtos))
            {
                foreach (MenuDTO menu in dtos)
                {
                    List<UnitBO> units = new List<UnitBO>();
                    // Each menu's units are copied as unit and price pairs into the BO.
                    foreach (FoodUnitDTO unit in menu.units)
                    {
                        units.Add(new UnitBO
                        {
                            unit = unit.unit,
                            price = unit.price
                        });
                    }

                    // Every menu gets quantity -1 and packMenu false; customMenu is true only when
                    // isTempFood equals 1.
                    menuBos.Add(new MenuBO
                    {
                        quantity = -1,
                        packMenu = false,
                        id = menu.foodCode,
                        name = menu.foodName,
                        categoryId = menu.foodCategoryCode,
                        customMenu = menu.isTempFood == 1,
                        unitData = units
                    });
                }
            }

            return menuBos;
        }

        /// <summary>
        /// Builds one menu-note link per making-method detail by looking up the key 20_name in the
        /// note dictionary. Example: name X found under 20_X uses that note's itemID as noteId.
        /// Otherwise noteId falls back to X, the same id makingNote assigns.
        /// </summary>
        private static List<MenuNoteBO> convertMenuNote(List<MenuNoteDTO> dtos, out string error)
        {
            error = "";
            List<MenuNoteBO> menuNoteBos = new List<MenuNoteBO>();
            if (Assert.isNotNull(dtos))
            {
                // The note data is loaded once before the loop, so one cache check covers all
                // details. A null tuple or dictionary makes every lookup fall back to the name.
                var tuple = FoodHttpService.httpLoadNote(out error);
                foreach (MenuNoteDTO dto in dtos)
                {
                    string noteId = dto.notesName;
                    string key = string.Format("20_{0}", dto.notesName);
                    if (Assert.isNotNull(tuple) && Assert.isNotNull(tuple.second) && tuple.second.ContainsKey(key))
                    {
                        noteId = tuple.second[key].itemID;
                    }

                    menuNoteBos.Add(new MenuNoteBO
                    {
                        menuId = dto.menuId,
                        noteId = noteId,
                        annotateTypeId = "20"
                    });
                }
            }

            return menuNoteBos;
        }

        /// <summary>
        /// A fixed list of three annotation types. The ids 0, 20 and 30 match the remapped note
        /// types and the type ids set on categories and making methods.
        /// </summary>
        public static List<AnnotateTypeBO> filterNoteType()
        {
            return new List<AnnotateTypeBO>
            {
                new AnnotateTypeBO
                {
                    id = "0",
                    name = "总注"
                },
                new AnnotateTypeBO
                {
                    id = "20",
                    name = "做法"
                },
                new AnnotateTypeBO
                {
                    id = "30",
                    name = "口味"
                }
            };
        }

        public static List<AnnotateBO> filterNote()
        {
            string error = "";
            var tuple = FoodHttpService.httpLoadNote(out error);
            if (Assert.isNotBlank(error) || Assert.isNull(tuple))
            {
                LogUtil.info("组装备注失败：" + error);
                return new List<AnnotateBO>();
            }

            return convertNote(tuple.first);
        }

        /// <summary>
        /// Maps cached notes to BOs, using the remapped notesType as the type id and an empty
        /// string for a null addPriceType. It then appends the making methods from makingNote,
        /// which posts its own food request.
        /// </summary>
        private static List<AnnotateBO> convertNote(List<AnnotateDTO> dtos)
        {
            List<AnnotateBO> annotateBos = new List<AnnotateBO>();
            if (Assert.isNotNull(dtos))
            {
                foreach (AnnotateDTO dto in dtos)
                {
                    annotateBos.Add(new AnnotateBO
                    {
                        id = dto.itemID,
                        name = dto.notesName,
                        annotateTypeId = "" + dto.notesType,
                        type = dto.addPriceType + "",
                        value = dto.addPriceValue
                    });
                }
            }

            string error = "";
            List<AnnotateBO> makings = FoodHttpService.makingNote(out error);
            // Making methods are appended only when that request reports no error and returns
            // entries. Their ids are names, unlike the itemIDs used above.
            if (Assert.isBlank(error) && Assert.nonEmpty(makings))
            {
                foreach (AnnotateBO item in makings)
                {
                    annotateBos.Add(item);
                }
            }

            return annotateBos;
        }

        private static void appendAnno()
        {
        }

        public static List<MenuBO> filterSold()
        {
            return new List<MenuBO>();
        }
    }
}
