/*
 * Reads halls and tables for the PDA and converts the DTO rows to business objects with
 * ConvertUtil. Every query opens and disposes its own DbHelper client. When no client is
 * available, the list queries return an empty list and the single-table lookup returns null. The
 * single lookup uses the same gtSqlVersion split as PeopleInfoService.queryUser.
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
    public class TableService
    {
        static TableService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 查询所有餐厅大厅信息
        /// </summary>
        /// <returns></returns>
        public static List<HallBO> queryHall()
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    List<HallDTO> dtos = client.Queryable<HallDTO>().ToList();
                    return ConvertUtil.toObject<List<HallBO>>(dtos);
                }
                else
                {
                    return new List<HallBO>();
                }
            }
        }

        /// <summary>
        /// 查询所有餐桌信息
        /// </summary>
        /// <returns></returns>
        public static List<TableBO> queryTable()
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    List<TableDTO> dtos = client.Queryable<TableDTO>().ToList();
                    return ConvertUtil.toObject<List<TableBO>>(dtos);
                }
                else
                {
                    return new List<TableBO>();
                }
            }
        }

        /// <summary>
        /// 查询餐桌信息
        /// </summary>
        /// <returns></returns>
        public static TableBO queryTable(int tableId)
        {
            using (SqlSugarClient client = DbHelper.getInstance())
            {
                if (Assert.isNotNull(client))
                {
                    TableDTO dto = null;
                    // Picks First or ToList according to gtSqlVersion; either way, only the first
                    // row with this id is used.
                    if (CustomSqlService.gtSqlVersion(client))
                    {
                        dto = client.Queryable<TableDTO>().Where(it => it.id == tableId).First();
                    }
                    else
                    {
                        List<TableDTO> dtos = client.Queryable<TableDTO>().Where(it => it.id == tableId).ToList();
                        if(Assert.isNotNull(dtos) && dtos.Count > 0)
                        {
                            dto = dtos[0];
                        }
                    }
                    // The table is converted only when a row was found. Otherwise, or when the
                    // client is null, the method returns null.
                    if (Assert.isNotNull(dto))
                    {
                        return ConvertUtil.toObject<TableBO>(dto);
                    }
                }
                return null;
            }
        }

    }
}
