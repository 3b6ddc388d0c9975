/*
 * Turns the cached table data from TableHttpService into PosTunnel hall and table objects. Each
 * filter method calls httpLoadAllTable, which may refresh the cache, logs any error, and still
 * converts whatever the cache holds, so a failed refresh yields the earlier data, or an empty list
 * when that part is null.
 */
using MiteDex.pda.dto;
using System;
using System.Collections.Generic;
using ToolsCommon.escort.util;
using static MiteDex.pda.util.MoreTuple;

namespace MiteDex.pda.service {
    /// <summary>
    /// 餐桌管理
    /// </summary>
    public class TableService {
        private static TwoTuple<List<HallDTO>, List<TableDTO>> cacheTwoTuple = new TwoTuple<List<HallDTO>, List<TableDTO>>();

        static TableService() {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 筛选出餐厅
        /// </summary>
        /// <returns></returns>
        public static List<PosTunnel.pda.bo.HallBO> filterHall() {
            string error = "";
            var threeTuple = TableHttpService.httpLoadAllTable(out error);

            // A failure is only logged; the method goes on and converts the returned cache.
            if (Assert.isNotBlank(error) || Assert.isNull(threeTuple))
            {
                LogUtil.info(String.Format("组装餐桌类型失败：{0}", error));
            }

            // first holds the de-duplicated halls built by analysisTable.
            return convertHall(threeTuple.first);
        }

        /// <summary>
        /// 筛选出餐桌
        /// </summary>
        /// <returns></returns>
        public static List<PosTunnel.pda.bo.TableBO> filterTable() {
            string error = "";
            var threeTuple = TableHttpService.httpLoadAllTable(out error);

            if (Assert.isNotBlank(error) || Assert.isNull(threeTuple))
            {
                LogUtil.info(String.Format("组装餐桌失败：{0}", error));
            }

            // second holds every table row that had a tableCode.
            return convertTable(threeTuple.second);
        }

        /// <summary>
        /// 转成类餐厅类型
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        private static List<PosTunnel.pda.bo.HallBO> convertHall(List<HallDTO> dtos) {
            List<PosTunnel.pda.bo.HallBO> boList = new List<PosTunnel.pda.bo.HallBO>();
            // A null list becomes an empty result rather than null.
            if (Assert.isNotNull(dtos))
            {
                foreach (HallDTO dto in dtos)
                {
                    boList.Add(new PosTunnel.pda.bo.HallBO
                    {
                        id = dto.areaID,
                        name = dto.areaName
                    });
                }
            }
            return boList;
        }

        /// <summary>
        /// 转成类餐桌类型
        /// </summary>
        /// <param name="dtos"></param>
        /// <returns></returns>
        private static List<PosTunnel.pda.bo.TableBO> convertTable(List<TableDTO> dtos) {
            List<PosTunnel.pda.bo.TableBO> boList = new List<PosTunnel.pda.bo.TableBO>();
            // As in convertHall, a null list gives an empty result.
            if (Assert.isNotNull(dtos))
            {
                foreach (TableDTO dto in dtos)
                {
                    // Status is the server's numeric tableStatus as text, e.g. 20 becomes "20",
                    // with no mapping to the older 1–4 codes; capacity, lock and mode are the same
                    // constants for every table.
                    boList.Add(new PosTunnel.pda.bo.TableBO
                    {
                        id = dto.tableID,
                        code = dto.tableCode,
                        name = dto.tableName,
                        hallId = dto.areaID,
                        // sas接口：10=空闲            20=已开台       30=锁台   40=预约
                        // 原来的：1=锁台只能操作完成、2=开台未下单、3=已下单正在用餐、4=已经结算
                        status = "" + dto.tableStatus,
                        capacity = 8,
                        lockTable = false,
                        autoMode = 0
                    });
                }
            }
            return boList;
        }
    }
}
