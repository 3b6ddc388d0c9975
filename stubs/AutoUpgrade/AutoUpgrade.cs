// Stand-in for the upgrader AutoUpgrade.exe that EscortService's LocalForm starts (CmdUtil.startExeArgs)
// with the path of the downloaded package as its argument before it exits. It installs nothing: it
// appends the argument it was started with, one line a start, to AutoUpgrade.log beside itself, and exits.
// Run: mono AutoUpgrade.exe <package path>
using System;
using System.IO;

namespace AutoUpgrade
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpgrade.log");
            File.AppendAllText(log, string.Join(" ", args) + Environment.NewLine);
        }
    }
}
