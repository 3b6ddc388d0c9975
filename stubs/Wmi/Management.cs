// Stand-in for System.Management (WMI), which Mono does not implement: only the members that
// MiteDex's and EscortService's LocalUtil call, answering from this machine instead of WMI.
// Win32_ComputerSystemProduct gives the SMBIOS UUID (/sys/class/dmi/id/product_uuid, else
// /etc/machine-id); Win32_NetworkAdapterConfiguration gives each network interface with
// IPEnabled (up, with an IPv4 address) and MacAddress (colon-separated, as WMI writes it).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName] => properties[propertyName];
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances() => new ManagementObjectCollection(Wmi.instances(className));
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string className;

        /// <summary>Takes a query of the form "select * from CLASS".</summary>
        public ManagementObjectSearcher(string queryString)
        {
            // Only the last word of the query is kept as the class name, so a WHERE clause or
            // property list is not applied, whereas System.Management parses the whole WQL query.
            className = queryString.Trim().Split(' ').Last();
        }

        public ManagementObjectCollection Get() => new ManagementObjectCollection(Wmi.instances(className));

        public void Dispose()
        {
        }
    }

    internal static class Wmi
    {
        internal static List<ManagementObject> instances(string className)
        {
            if (className.Equals("Win32_ComputerSystemProduct", StringComparison.OrdinalIgnoreCase))
            {
                return new List<ManagementObject> { new ManagementObject(new Dictionary<string, object> { { "UUID", systemUuid() } }) };
            }
            if (className.Equals("Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
            {
                // An adapter without a hardware address gets an empty MacAddress string here,
                // where WMI gives null.
                return NetworkInterface.GetAllNetworkInterfaces()
                    .Where(nic => nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(nic => new ManagementObject(new Dictionary<string, object>
                    {
                        { "IPEnabled", nic.OperationalStatus == OperationalStatus.Up && nic.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == Net.Sockets.AddressFamily.InterNetwork) },
                        { "MacAddress", string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2"))) }
                    })).ToList();
            }
            throw new NotSupportedException("WMI class not in the stand-in: " + className);
        }

        private static string systemUuid()
        {
            const string dmi = "/sys/class/dmi/id/product_uuid";
            if (File.Exists(dmi))
            {
                return File.ReadAllText(dmi).Trim().ToUpperInvariant();
            }
            return Guid.ParseExact(File.ReadAllText("/etc/machine-id").Trim(), "N").ToString().ToUpperInvariant();
        }
    }
}
