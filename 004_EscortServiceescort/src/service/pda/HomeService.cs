/*
 * Keeps the PDA home configuration as a single PdaHome row. query returns the first row, or null
 * when the table is empty, and saveOrUpdate reuses that row's id so that repeated saves update it
 * instead of adding rows.
 */
using EscortService.escort.service.model.pda;
using System.Linq;
using System.Reflection;
using ToolsCommon.escort.util;

namespace EscortService.escort.service.pda
{
    public class HomeService
    {
        static HomeService()
        {
            LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// 配置查询
        /// </summary>
        public static PdaHome query()
        {
            using (var client = DbHelper.getInstance())
            {
                return client.Queryable<PdaHome>().First();
            }
        }

        
        /// <summary>
        /// 保存配置
        /// </summary>
        public static void saveOrUpdate(PdaHome home)
        {
            using (var client = DbHelper.getInstance())
            {
                PdaHome record = client.Queryable<PdaHome>().First();
                if (Assert.isNotNull(record))
                {
                    home.id = record.id;
                    client.Updateable<PdaHome>(home).ExecuteCommand();
                    return;
                }
                // Only reached when no row exists. The returned identity is not copied back onto
                // home.
                client.Insertable<PdaHome>(home).ExecuteReturnIdentity();
            }
        }
        
    }
}
