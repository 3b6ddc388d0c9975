/*
 * Reads menu rows from the database and turns them into MenuBO objects for the PDA side. Each
 * query opens its own client from DbHelper inside a using block and loads the rows with ToList
 * before the client is disposed. Each MenuDTO then goes through convertEntry, which folds the
 * three fixed unit/price column pairs into a unitData list. queryMenuAuto returns its MenuAutoDTO
 * rows without any conversion.
 */
using System.Collections.Generic;
using System.Linq;
using SqlSugar;
using GalveVo.pda.dto;
using PosTunnel.pda.bo;
using ToolsCommon.escort.util;
using GalveVo.database;
using System.Reflection;

namespace GalveVo.pda.service
{
    public class MenuService
    {
        static MenuService()
        {
            // Runs once, before the class is first used, and binds LogUtil to this type.
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 查询所有菜品
        /// </summary>
        /// <returns></returns>
        public static List<MenuBO> queryAllMenu()
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                // The list starts empty, so a null client yields an empty list rather than null.
                List<MenuBO> result = new List<MenuBO>();
                if (Assert.isNotNull(client))
                {
                    List<MenuDTO> dtos = client.Queryable<MenuDTO>().ToList();
                    foreach (MenuDTO dto in dtos)
                    {
                        result.Add(convertEntry(dto));
                    }
                }
                return result;
            }
        }
        
        /// <summary>
        /// 按自动方案查询菜品
        /// </summary>
        /// <returns></returns>
        public static List<MenuAutoDTO> queryMenuAuto(int autoPlan)
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                // Filters MenuAutoDTO rows by plan number and returns them as stored, with no unit
                // conversion.
                return client.Queryable<MenuAutoDTO>().Where(it => it.autoPlan == autoPlan).ToList();
            }
        }

        /// <summary>
        /// 查询沽清的菜品
        /// </summary>
        /// <returns></returns>
        public static List<MenuBO> queryLimitMenu()
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                List<MenuBO> result = new List<MenuBO>();
                if (Assert.isNotNull(client))
                {
                    // Keeps rows whose stock quantity lies strictly between -1 and 10. A quantity
                    // of 0 or 9 qualifies, while -1 and 10 do not, so rows at -1 or below are
                    // never listed.
                    List<MenuDTO> dtos = client.Queryable<MenuDTO>().Where(it => it.quantity > -1 && it.quantity < 10).ToList();
                    foreach (MenuDTO dto in dtos)
                    {
                        result.Add(convertEntry(dto));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Copies the matching fields with ConvertUtil, then builds unitData from the unit1..unit3
        /// slots in order, skipping any slot whose unit name is blank. For example, unit1 "bowl" at
        /// 12, a blank unit2 and unit3 "half" at 7 give two entries: bowl/12, then half/7. A
        /// skipped slot's price is dropped with it.
        /// </summary>
        private static MenuBO convertEntry(MenuDTO dto)
        {
            MenuBO entry = ConvertUtil.toObject<MenuBO>(dto);
            List<UnitBO> units = new List<UnitBO>();
            if (Assert.isNotBlank(dto.unit1))
            {
                units.Add(new UnitBO()
                {
                    price = dto.price1,
                    unit = dto.unit1
                });
            }
            if (Assert.isNotBlank(dto.unit2))
            {
                units.Add(new UnitBO()
                {
                    price = dto.price2,
                    unit = dto.unit2
                });
            }
            if (Assert.isNotBlank(dto.unit3))
            {
                units.Add(new UnitBO()
                {
                    price = dto.price3,
                    unit = dto.unit3
                });
            }
            // Every converted entry is marked as not a packaged menu, whatever the copied fields
            // held.
            entry.packMenu = false;
            entry.unitData = units;
            return entry;
        }
    }
}
