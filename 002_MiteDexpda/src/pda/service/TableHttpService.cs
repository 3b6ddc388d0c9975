/*
 * Fetches the shop's table list from the POS server and keeps it in a static cache that is
 * refreshed at most every 30 seconds. httpLoadAllTable uses timeout to decide whether to post, and
 * analysisTable rebuilds the cache as halls, tables and a tableCode map; callers get the cache
 * back even after a failed refresh. httpSearchTable first checks that a code exists in that cache,
 * then asks the server again by table name, and httpTableOperation posts an open-table request;
 * both read the reply through analysisItem, which accepts exactly one record. Errors come back
 * through out parameters, and exceptions are caught and logged.
 */
using MiteDex.pda.dto;
using MiteDex.pda.request;
using MiteDex.pda.response;
using MiteDex.pda.response.table;
using MiteDex.pda.util;
using System;
using ToolsCommon.escort.util;
using System.Collections.Generic;
using System.Linq;
using static MiteDex.pda.util.MoreTuple;

namespace MiteDex.pda.service {
    /**
     * 餐桌service
     * 
     * @version 1.0.0
     * @date 2022/04/06
     */
    public class TableHttpService {
        /// <summary>
        /// Shared by every caller and replaced as a whole by analysisTable; holds halls, all
        /// tables, and raw items keyed by tableCode.
        /// </summary>
        private static ThreeTuple<List<HallDTO>, List<TableDTO>, Dictionary<string, TableItem>> cacheTableTuple = new ThreeTuple<List<HallDTO>, List<TableDTO>, Dictionary<string, TableItem>>();
        private static int second = 30;
        /// <summary>
        /// Starts 30 seconds in the past so the first httpLoadAllTable call sees a timeout and
        /// loads from the server.
        /// </summary>
        private static DateTime tableBeforeTime = DateTime.Now.AddSeconds(-second);

        static TableHttpService() {
            LogUtil.init(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }

        /**
         * @Description: 验证是否超时
         */
        private static bool timeout(DateTime beforeTime) {
            string error = "";
            // Runs the default login on every check, whether or not a refresh follows; its error
            // is not looked at.
            PeopleService.httpDefaultLogin(out error);
            // Duration makes the gap absolute, so a clock moved backwards also counts. Example:
            // last load at 12:00:00 and now 12:00:29 gives 29 s, no refresh; at 12:00:30 it
            // refreshes.
            TimeSpan ts = DateTime.Now.Subtract(beforeTime).Duration();
            return ts.TotalSeconds >= second;
        }

        /// <summary>
        /// 拉取所有餐桌
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static ThreeTuple<List<HallDTO>, List<TableDTO>, Dictionary<string, TableItem>> httpLoadAllTable(out string error) {
            error = "";
            try
            {
                //检查是否超时
                if (timeout(tableBeforeTime))
                {
                    BaseRequest request = new BaseRequest();

                    //发送请求
                    string result = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.TABLE), request, out error);
                    // Only a post with no error is parsed; on a post error the timer is left
                    // alone, so the next call tries again, and the old cache is returned.
                    if (Assert.isBlank(error))
                    {
                        //解析响应数据
                        BaseResponse<TableData> response = ConvertUtil.toObject<BaseResponse<TableData>>(result);
                        // Both the success flag and the code "000" are required; a null code
                        // throws and ends in the catch below.
                        if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                        {
                            analysisTable(response.data);

                            // The timer moves only after a successful rebuild.
                            tableBeforeTime = DateTime.Now;
                        }
                        else
                        {
                            error = response.msg;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = "拉取餐桌异常";
                LogUtil.error("拉取餐桌数据异常", e);
            }

            // Returned on every path, so on failure the caller gets the previous cache together
            // with a non-empty error.
            return cacheTableTuple;
        }

        /// <summary>
        /// 解析出餐桌缓存数据
        /// </summary>
        /// <param name="tableData"></param>
        private static void analysisTable(TableData tableData) {
            // Built fresh and swapped in at the end; if records is null the swap still happens,
            // leaving a tuple whose parts were never set.
            ThreeTuple<List<HallDTO>, List<TableDTO>, Dictionary<string, TableItem>> threeTuple = new ThreeTuple<List<HallDTO>, List<TableDTO>, Dictionary<string, TableItem>>();
            List<TableItem> records = tableData.records;
            if (Assert.isNotNull(records))
            {
                List<HallDTO> halls = new List<HallDTO>();
                Dictionary<string, HallDTO> hallMap = new Dictionary<string, HallDTO>();
                List<TableDTO> tables = new List<TableDTO>();
                Dictionary<string, TableItem> tableMap = new Dictionary<string, TableItem>();

                foreach (TableItem item in records)
                {
                    // Rows without a tableCode are dropped from all three parts, since the map is
                    // keyed by it.
                    if (Assert.isBlank(item.tableCode))
                    {
                        continue;
                    }

                    TableDTO tableDTO = ConvertUtil.toObject<TableDTO>(item);
                    HallDTO hallDTO = ConvertUtil.toObject<HallDTO>(item);
                    //保存餐厅
                    if (!hallMap.ContainsKey(tableDTO.areaID))
                    {
                        // Each areaID is added once, from the first row seen. Example: rows A1 and
                        // A2 in area X and B1 in area Y give halls X, Y and three tables.
                        halls.Add(hallDTO);
                        hallMap[tableDTO.areaID] = hallDTO;
                    }

                    //保存全部餐桌
                    tables.Add(tableDTO);

                    //保存指定区域的餐桌
                    tableMap[item.tableCode] = item;
                }

                threeTuple.first = halls;
                threeTuple.second = tables;
                threeTuple.third = tableMap;
            }
            cacheTableTuple = threeTuple;
        }

        /// <summary>
        /// 在缓存里里筛选
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        private static TableItem filterTable(String tableId, out string error) {
            ThreeTuple<List<HallDTO>, List<TableDTO>, Dictionary<string, TableItem>> threeTuple = httpLoadAllTable(out error);
            if (Assert.isNotBlank(error))
            {
                return null;
            }

            if (Assert.isBlank(error) && Assert.isNotNull(threeTuple) && Assert.isNotNull(threeTuple.third) && threeTuple.third.ContainsKey(tableId))
            {
                // The map's keys are tableCode values, so tableId is matched against table codes.
                return threeTuple.third[tableId];
            }

            // Reached when the code is not among the cached keys.
            error = "餐桌信息不存在";
            return null;
        }

        /// <summary>
        /// 查询餐桌
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static TableItem httpSearchTable(String tableId, out string error) {
            error = "";
            try
            {
                TableItem tableItem = filterTable(tableId, out error);
                if (Assert.isNotBlank(error))
                {
                    return null;
                }

                //餐台查询参数
                TableRequest request = new TableRequest();
                // The cached row supplies the table name for a second, live query to the same
                // TABLE endpoint.
                request.tableName = tableItem.tableName;

                //发送请求
                string result = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.TABLE), request, out error);
                if (Assert.isBlank(error))
                {
                    //解析响应数据
                    TableItem item = analysisItem(result, out error);
                    // If the post itself fails this is skipped, and null is returned with the
                    // post's error.
                    return item;
                }

            }
            catch (Exception e)
            {
                error = "查询餐桌失败";
                LogUtil.error("查询餐桌数据异常", e);
            }
            return null;
        }

        /// <summary>
        /// 餐台操作
        /// </summary>
        /// <param name="tableName">待开餐台</param>
        /// <param name="person">人数范围1~100</param>
        /// <param name="error"></param>
        /// <returns></returns>
        public static TableItem httpTableOperation(String tableName, int person, out string error) {
            error = "";
            try
            {
                TableOptionRequest request = new TableOptionRequest();
                // Fixed values open a table (KT) for a normal order from the POS channel; only the
                // table name and person count come from the caller, and the name goes into
                // fromTableName.
                request.actionType = "KT";
                request.person = person;
                request.orderSubType = 0;
                request.userSex = 0;
                request.channelKey = "100_pos";
                request.channelName = "POS点餐";
                request.fromTableName = tableName;

                //发送请求
                string result = HttpUtil.getInstance().post(ConstantUrl.buildUrl(ConstantUrl.OPEN_TABLE), request, out error);
                if (Assert.isBlank(error))
                {
                    //解析响应数据
                    TableItem item = analysisItem(result, out error);
                    return item;
                }
            }
            catch (Exception e)
            {
                error = "开台失败";
                LogUtil.error("开台接口异常", e);
            }
            return null;
        }

        /// <summary>
        /// 解析出餐桌
        /// </summary>
        /// <param name="result"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        private static TableItem analysisItem(String result, out string error) {
            error = "";
            try
            {
                BaseResponse<TableData> response = ConvertUtil.toObject<BaseResponse<TableData>>(result);
                if (response.success && response.code.Equals(ResponseCode.SUCCESS))
                {
                    List<TableItem> records = response.data.records;
                    if (Assert.isNotNull(records))
                    {
                        // More than one record for one query is refused rather than guessed at.
                        if (records.Count > 1)
                        {
                            error = "存在相同餐台，请到收银台操作";
                        }
                        else
                        {
                            // An empty list reaches First, which throws; the catch turns that into
                            // the parse error message.
                            return records.First();
                        }
                    }
                    else
                    {
                        // Reached when the reply has no records list at all.
                        error = "餐桌信息不存在";
                    }
                }
                else
                {
                    error = response.msg;
                }
            }
            catch (Exception e)
            {
                error = "解析餐桌异常";
                LogUtil.error("解析餐桌数据异常", e);
            }
            return null;
        }
    }
}
