/*
 * Stores and looks up PDA devices in the PdaDevice table, matching them by device code rather than
 * by numeric id. Each method opens its own client from DbHelper and disposes it on return, so no
 * connection or transaction is shared between calls. FunctionService combines query, totalNum and
 * saveOrUpdate to decide whether an unknown device may register.
 */
using EscortService.escort.service.model.pda;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EscortService.escort.service.pda
{
    public class DeviceService
    {
        static DeviceService()
        {
            ToolsCommon.escort.util.LogUtil.init(MethodBase.GetCurrentMethod().DeclaringType);
        }



        public static List<PdaDevice> queryPage(int pageIndex, int pageSize, ref int totalCount)
        {
            using (var client = DbHelper.getInstance())
            {
                // ToPageList writes the unpaged row count into totalCount while returning only the
                // requested page.
                return client.Queryable<PdaDevice>().ToPageList(pageIndex, pageSize, ref totalCount);
            }
        }


        public static PdaDevice query(string code)
        {
            using (var client = DbHelper.getInstance())
            {
                return client.Queryable<PdaDevice>().Where(it => it.code.Equals(code)).First();
            }
        }


        public static int totalNum()
        {
            using (var client = DbHelper.getInstance())
            {
                return client.Queryable<PdaDevice>().Count();
            }
        }



        public static PdaDevice saveOrUpdate(PdaDevice device)
        {
            using (var client = DbHelper.getInstance())
            {
                // The lookup is by code, so saving a device whose code already exists overwrites
                // that row instead of adding a second one.
                PdaDevice dbDevice = client.Queryable<PdaDevice>().Where(it => it.code.Equals(device.code)).First();
                if (ToolsCommon.escort.util.Assert.isNotNull(dbDevice))
                {
                    device.id = dbDevice.id;
                    client.Updateable<PdaDevice>(device).ExecuteCommand();
                }
                else
                {
                    device.id = client.Insertable<PdaDevice>(device).ExecuteReturnIdentity();
                }
                return device;
            }
        }



        public static int remove(int id)
        {
            using (var client = DbHelper.getInstance())
            {
                return client.Deleteable<PdaDevice>().Where(it => it.id == id).ExecuteCommand();
            }
        }
    }
}
