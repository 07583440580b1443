/*
 * Prints a tab-separated table of the local machine's processes, with a header row first and then
 * one row per Win32_Process instance from WMI. Main loads Win32_Service process IDs and names into
 * a list, then looks up a service name for each process by its PID. The raw WMI values go to the
 * object overload of WriteLine, which turns nulls into empty strings and strips the executable
 * from the command line. The string overload then joins the columns with tabs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace PsArgs
{
    internal static class Program
    {
        /// <summary>
        /// Captures the executable token. When the command line opens with a quoted segment, the
        /// group is that segment including its quotes; otherwise it is the run of characters before
        /// the first whitespace. The pattern can match an empty string, so a non-empty input always
        /// yields a match.
        /// </summary>
        private static readonly Regex ExeRegex = new Regex("^(?(?=^\"[^\"]*\")(?<exe>^\"[^\"]*\")|(?<exe>[^\\s]*))",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static void WriteLine(object name, string serviceName, object processId, object caption, object path,
            object args)
        {
            WriteLine(SafeToString(name), serviceName, SafeToString(processId), SafeToString(caption),
                SafeToString(path), GetArgumentsFromCommandLine(args));
        }

        private static string GetArgumentsFromCommandLine(object args)
        {
            var s = SafeToString(args);
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            // For "C:\a b\x.exe" -v (path in quotes), the group keeps the quotes, so what remains
            // after trimming is -v. For x.exe  a b, the group is x.exe and the result is a b.
            var exe = ExeRegex.Matches(s).First().Groups["exe"].Value;
            return s.Substring(exe.Length).Trim();
        }

        private static string SafeToString(object o)
            => o == null ? string.Empty : o.ToString();

        private static void WriteLine(string name, string serviceName, string processId, string caption, string path,
            string args)
        {
            var items = new[]
            {
                Path.GetFileNameWithoutExtension(name),
                serviceName,
                processId,
                caption,
                path,
                args
            };

            var line = string.Join("\t", items);
            Console.WriteLine(line);
        }

        private static void WriteHeader()
        {
            WriteLine("name", "service", "pid", "caption", "path", "args");
        }

        private static void Main()
        {
            WriteHeader();

            var query = new SelectQuery(
                "Win32_Process",
                string.Empty,
                new[] { "Name", "ProcessId", "Caption", "ExecutablePath", "CommandLine" }
            );
            // Both queries use this scope, the default CIMV2 namespace on the local machine.
            var scope = new ManagementScope(@"\\.\root\CIMV2");
            var searcher = new ManagementObjectSearcher(scope, query);
            var processObjects = searcher.Get();
            var servicesSelectQuery = new SelectQuery(
                "Win32_Service",
                string.Empty,
                new[] { "ProcessId", "Name" }
            );
            var servicesSearcher = new ManagementObjectSearcher(scope, servicesSelectQuery);
            var services = servicesSearcher.Get();
            var servicesNamesByPid = services.Cast<ManagementBaseObject>()
                .Select(
                    x => new
                        KeyValuePair<int, string>(int.Parse(x["ProcessId"].ToString()), x["Name"].ToString())
                )
                .Where(x => x.Key != 0)
                .ToList();

            foreach (var item in processObjects)
            {
                // Parsed once so the same number serves both the service lookup and the pid
                // column.
                var pid = int.Parse(item["ProcessId"].ToString());

                WriteLine(item["Name"], GetServiceName(servicesNamesByPid, pid), pid, item["Caption"],
                    item["ExecutablePath"],
                    item["CommandLine"]);
            }
        }

        /// <summary>
        /// Several services can share one process, and only the first matching name in the list is
        /// returned. Returns an empty string when no service has this PID.
        /// </summary>
        private static string GetServiceName(IEnumerable<KeyValuePair<int, string>> services, int pid)
        {
            var matches = services.Where(x => x.Key == pid).ToList();
            return matches.Any() ? matches.First().Value : string.Empty;
        }
    }
}
