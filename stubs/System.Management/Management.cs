// A stand-in for Windows' WMI, as System.Management reaches it, for machines that have no WMI.
// It holds only the members that PsArgs calls and answers from this machine itself:
// Win32_Process from /proc/<pid> (comm, the exe link and cmdline), Win32_Service from the pid
// files /run/<name>.pid. It knows no other class, and it applies no query condition.

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace System.Management
{
    /// <summary>
    /// Every path stands for this machine.
    /// </summary>
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
        }
    }

    public class SelectQuery
    {
        public SelectQuery(string className, string condition, string[] selectedProperties)
        {
            ClassName = className;
            SelectedProperties = selectedProperties;
        }

        internal string ClassName { get; }
        internal string[] SelectedProperties { get; }
    }

    public class ManagementBaseObject
    {
        private readonly IDictionary<string, object> properties;

        internal ManagementBaseObject(IDictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName] => properties[propertyName];
    }

    public class ManagementObjectSearcher
    {
        private readonly SelectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, SelectQuery query)
        {
            this.query = query;
        }

        /// <summary>
        /// One object a process or service, holding the selected properties.
        /// </summary>
        public IEnumerable<ManagementBaseObject> Get()
        {
            var objects = query.ClassName switch
            {
                "Win32_Process" => Processes(),
                "Win32_Service" => Services(),
                _ => throw new NotSupportedException(query.ClassName)
            };
            return objects
                .Select(properties => new ManagementBaseObject(
                    query.SelectedProperties.ToDictionary(name => name, name => properties[name])))
                .ToList();
        }

        private static IEnumerable<Dictionary<string, object>> Processes()
        {
            foreach (var directory in Directory.GetDirectories("/proc"))
            {
                if (!uint.TryParse(Path.GetFileName(directory), out var pid))
                {
                    continue;
                }
                Dictionary<string, object> process;
                try
                {
                    var name = File.ReadAllText(Path.Combine(directory, "comm")).TrimEnd('\n');
                    process = new Dictionary<string, object>
                    {
                        ["Name"] = name,
                        ["Caption"] = name,
                        ["ProcessId"] = pid,
                        ["ExecutablePath"] = ExecutablePath(directory),
                        ["CommandLine"] = CommandLine(File.ReadAllBytes(Path.Combine(directory, "cmdline")))
                    };
                }
                catch (IOException)
                {
                    // The process ended while it was read.
                    continue;
                }
                yield return process;
            }
        }

        private static string ExecutablePath(string directory)
        {
            try
            {
                return new FileInfo(Path.Combine(directory, "exe")).LinkTarget;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>
        /// The NUL-separated arguments joined by spaces, quoted where they hold white space, as a
        /// Windows command line has them; null when there are none.
        /// </summary>
        private static string CommandLine(byte[] cmdline)
        {
            var arguments = Encoding.UTF8.GetString(cmdline).TrimEnd('\0');
            if (arguments.Length == 0)
            {
                return null;
            }
            return string.Join(" ", arguments.Split('\0')
                .Select(argument => argument.Any(char.IsWhiteSpace) ? "\"" + argument + "\"" : argument));
        }

        private static IEnumerable<Dictionary<string, object>> Services()
        {
            foreach (var file in Directory.GetFiles("/run", "*.pid"))
            {
                if (uint.TryParse(File.ReadAllText(file).Trim(), out var pid))
                {
                    yield return new Dictionary<string, object>
                    {
                        ["Name"] = Path.GetFileNameWithoutExtension(file),
                        ["ProcessId"] = pid
                    };
                }
            }
        }
    }
}
