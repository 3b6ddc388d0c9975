/*
 * Reads machine identity through WMI: the product UUID, used as the system id in HTTP requests,
 * and a network adapter's MAC address. version and versionText are sent alongside the system id.
 */
using EscortService.escort.service.system;
using System.Linq;
using ToolsCommon.escort.util;
using System.Collections.Concurrent;
using System.Management;

namespace EscortService.escort.util
{
    public class LocalUtil
    {
        public static int version = 9;
        public static string versionText = "V2.0.9";

        /// <summary>
        /// Takes the UUID of the last Win32_ComputerSystemProduct instance returned, or an empty
        /// string when there is none.
        /// </summary>
        public static string getSystemId()
        {
            string systemId = "";
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_ComputerSystemProduct"))
            {
                foreach (ManagementObject share in searcher.Get())
                {
                    systemId = share["UUID"].ToString();
                }
            }
            return systemId;
        }

        /// <summary>
        /// Keeps the MAC of the last IP-enabled adapter enumerated, so with several active adapters
        /// the result depends on WMI's order; returns empty when there is none.
        /// </summary>
        public static string getMacId()
        {
            //首先实例化一个网络适配器管理类，用于获取网络适配器设备信息
            ManagementClass macMgmtClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection macMgmtCollection = macMgmtClass.GetInstances();
            string mac = string.Empty;
            foreach (ManagementObject moMac in macMgmtCollection)
            {
                if ((bool)moMac["IPEnabled"] == true)
                {
                    mac = moMac["MacAddress"].ToString();
                }
            }
            return mac;

        }

    }
}
