using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TestSupport;
using Xunit;

namespace PsArgs.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Starts sh from a path that holds a space, names it a service through a pid file in /run,
        /// and looks for its line among the processes that PsArgs lists.
        /// </summary>
        [Fact]
        public void ListsAProcessWithItsServicePathAndArguments()
        {
            var directory = Directory.CreateTempSubdirectory("PsArgs").FullName;
            var path = Path.Combine(Directory.CreateDirectory(Path.Combine(directory, "a b")).FullName, "sh");
            File.Copy("/bin/sh", path);
            var startInfo = new ProcessStartInfo(path) { ArgumentList = { "-c", "sleep 60; :", "two words" } };
            var service = "psargs-test-" + Guid.NewGuid().ToString("N");
            var pidFile = Path.Combine("/run", service + ".pid");
            using (var process = Process.Start(startInfo))
            {
                try
                {
                    File.WriteAllText(pidFile, process.Id + "\n");

                    var run = ProgramRun.Start("PsArgs");

                    Assert.Equal(0, run.ExitCode);
                    var lines = run.Output.Split(Environment.NewLine);
                    Assert.Equal("name\tservice\tpid\tcaption\tpath\targs", lines[0]);
                    Assert.Contains(
                        string.Join("\t", "sh", service, process.Id, "sh", path, "-c \"sleep 60; :\" \"two words\""),
                        lines);
                }
                finally
                {
                    process.Kill(true);
                    File.Delete(pidFile);
                    Directory.Delete(directory, true);
                }
            }
        }

        /// <summary>
        /// A command line that starts with a quote that is never closed: the first word is cut off
        /// as the executable all the same, and the listing goes on.
        /// </summary>
        [Fact]
        public void CutsAnUnclosedLeadingQuoteAsTheExecutable()
        {
            var startInfo = new ProcessStartInfo("bash") { ArgumentList = { "-c", "exec -a '\"psargs' sleep 60" } };
            using (var process = Process.Start(startInfo))
            {
                try
                {
                    while (!File.ReadAllText($"/proc/{process.Id}/cmdline").StartsWith("\""))
                    {
                        Thread.Sleep(10);
                    }

                    var run = ProgramRun.Start("PsArgs");

                    Assert.Equal(0, run.ExitCode);
                    Assert.Contains(run.Output.Split(Environment.NewLine),
                        line => line.StartsWith($"sleep\t\t{process.Id}\tsleep\t") && line.EndsWith("\t60"));
                }
                finally
                {
                    process.Kill(true);
                }
            }
        }
    }
}
