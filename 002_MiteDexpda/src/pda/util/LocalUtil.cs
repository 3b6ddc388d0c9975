/*
 * Reads identifying details of the local Windows machine: a network adapter's MAC address through
 * WMI and the computer name from the environment.
 */
using System;
using System.Management;

namespace MiteDex.pda.util
{
    public class LocalUtil
    {
        /// <summary>
        /// Keeps the MAC of the last IP-enabled adapter and changes its colons to hyphens. With no
        /// enabled adapter it returns an empty string.
        /// </summary>
        public static string getMacId()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            String MacString = String.Empty;

            foreach (ManagementObject mo in moc)
            {
                if ((bool)mo["IPEnabled"] == true)
                {
                    MacString = mo["MacAddress"].ToString();
                }
            }
            return (MacString.Replace(":", "-"));
        }

        public static string getComputerName()
        {
            try
            {
                // Returns null, not the fallback, when the variable is unset. The fallback text
                // applies only to an exception.
                return Environment.GetEnvironmentVariable("ComputerName");
            }
            catch (Exception)
            {
                return "unknow";
            }
        }
    }
}
