/*
 * Reads the restaurant's reference data (users, halls, tables, categories and menu items) for the
 * kitchen display and converts each table's rows into business objects. Each query opens its own
 * connection from DbHelper, disposes it when done, and reads the whole table without any filter.
 * ConvertUtil maps most row types to their business type in one step. Menu rows instead go through
 * convertEntry, which adds a list of units. When no connection is returned, every query gives an
 * empty list rather than null.
 */
using GalveVo.database;
using GalveVo.kds.dto;
using PosTunnel.kds;
using PosTunnel.kds.bo;
using System.Collections.Generic;
using System.Reflection;
using ToolsCommon.escort.util;

namespace GalveVo.kds.service
{
    public class KdsBasicServiceImpl
    {
        /// <summary>
        /// Registers this class with LogUtil once, before the first static call, so that log lines
        /// from this class can be told apart.
        /// </summary>
        static KdsBasicServiceImpl()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Applies the same pattern as the other queries here: a non-null connection gives the full
        /// table converted by ConvertUtil, and a null one falls through to an empty list.
        /// </summary>
        public static List<KdsUserBO> queryUsers()
        {
            using (var db = DbHelper.getInstance())
            {
                if (Assert.isNotNull(db))
                {
                    var users = db.Queryable<KdsUserDTO>().ToList();
                    return ConvertUtil.toObject<List<KdsUserBO>>(users);
                }
            }
            // Reached only when the connection is null, so callers receive an empty list in that
            // case.
            return new List<KdsUserBO>();
        }

        public static List<KdsHallBO> queryHall()
        {
            using (var db = DbHelper.getInstance())
            {
                if (Assert.isNotNull(db))
                {
                    var halls = db.Queryable<KdsHallDTO>().ToList();
                    return ConvertUtil.toObject<List<KdsHallBO>>(halls);
                }
            }
            return new List<KdsHallBO>();
        }

        public static List<KdsTableBO> queryTable()
        {
            using (var db = DbHelper.getInstance())
            {
                if (Assert.isNotNull(db))
                {
                    var tables = db.Queryable<KdsTableDTO>().ToList();
                    return ConvertUtil.toObject<List<KdsTableBO>>(tables);
                }
            }
            return new List<KdsTableBO>();
        }

        public static List<KdsCategoryBO> queryCategory()
        {
            using (var db = DbHelper.getInstance())
            {
                if (Assert.isNotNull(db))
                {
                    var categories = db.Queryable<KdsCategoryDTO>().ToList();
                    return ConvertUtil.toObject<List<KdsCategoryBO>>(categories);
                }
            }
            return new List<KdsCategoryBO>();
        }

        /// <summary>
        /// Converts each menu row on its own so that it can get a unit list. The list stays empty
        /// when the connection is null or the table has no rows.
        /// </summary>
        public static List<KdsMenuBO> queryMenu()
        {
            using (var db = DbHelper.getInstance())
            {
                var entList = new List<KdsMenuBO>();
                if (Assert.isNotNull(db))
                {
                    var menus = db.Queryable<KdsMenuDTO>().ToList();

                    foreach (var item in menus)
                    {
                        entList.Add(convertEntry(item));
                    }

                }
                return entList;
            }
        }

        /// <summary>
        /// Copies the matching fields with ConvertUtil, then builds unitData from the three unit
        /// and price pairs, keeping only pairs whose unit text is not blank. For example, with
        /// unit1 and unit3 set and unit2 blank, the list holds two entries: unit1 at price1 and
        /// unit3 at price3.
        /// </summary>
        private static KdsMenuBO convertEntry(KdsMenuDTO dto)
        {
            KdsMenuBO bo = ConvertUtil.toObject<KdsMenuBO>(dto);

            List<KdsUnitBO> unitList = new List<KdsUnitBO>();
            if (Assert.isNotBlank(dto.unit1))
                unitList.Add(new KdsUnitBO { price = dto.price1, unit = dto.unit1 });
            if (Assert.isNotBlank(dto.unit2))
                unitList.Add(new KdsUnitBO { price = dto.price2, unit = dto.unit2 });
            if (Assert.isNotBlank(dto.unit3))
                unitList.Add(new KdsUnitBO { price = dto.price3, unit = dto.unit3 });
            bo.unitData = unitList;
            return bo;
        }


    }
}
