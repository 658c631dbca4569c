// Stand-in for the suite's other programs: the stock enquiries (insd5.exe, insd6.exe, insd7.exe), the voucher
// transfer (smvouchertrans.exe) and the price-list editor (dmgiabanedit.exe), which are not part of this program.
// The build copies it beside voucher.exe under those five names. Started, it appends one line to tools.log next
// to itself, with the name it was started under and the arguments it was given, and exits.
using System;
using System.IO;
using System.Reflection;

namespace tools
{
    static class Program
    {
        static void Main(string[] args)
        {
            string exe = Assembly.GetEntryAssembly().Location;
            string log = Path.Combine(Path.GetDirectoryName(exe), "tools.log");
            File.AppendAllText(log, Path.GetFileName(exe) + " " + string.Join(" ", args) + Environment.NewLine);
        }
    }
}
