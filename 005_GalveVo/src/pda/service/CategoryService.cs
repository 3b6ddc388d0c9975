/*
 * Loads every dish category as CategoryBO objects, converting the database rows through
 * ConvertUtil with a client that is disposed after the query.
 */
using GalveVo.database;
using GalveVo.pda.dto;
using PosTunnel.pda.bo;
using System.Collections.Generic;
using System.Linq;
using ToolsCommon.escort.util;

namespace GalveVo.pda.service
{
    public class CategoryService
    {
        static CategoryService()
        {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 查询菜品类别
        /// </summary>
        /// <returns></returns>
        public static List<CategoryBO> queryAll()
        {
            using (SqlSugar.SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    return ConvertUtil.toObject<List<CategoryBO>>(client.Queryable<CategoryDTO>().ToList());
                }
            }
            // Reached only when DbHelper gives no client, so callers get an empty list, never
            // null.
            return new List<CategoryBO>();
        }
    }
}
