/*
 * Runs the Framework.ProcessBench program as a child process through ProgramRun.Start and checks
 * its exit code, stdout and stderr for each argument it accepts. AssertFullRun holds the result
 * that the plain run and the Timeout run share: twenty thousand "std" lines and then one line that
 * parses as a TimeSpan on stdout, and twenty thousand "err" lines on stderr.
 */
using System;
using System.Diagnostics;
using System.Linq;
using TestSupport;
using Xunit;

namespace Framework.ProcessBench.Tests
{
    public class ProgramTests
    {
        private static (int ExitCode, string Output, string Error) Start(params string[] args)
            => ProgramRun.Start("Framework.ProcessBench", args);

        /// <summary>
        /// Empty entries are dropped, so a trailing newline adds no empty last line: "std\nstd\n"
        /// gives two entries.
        /// </summary>
        private static string[] Lines(string text)
            => text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        private static void AssertFullRun((int ExitCode, string Output, string Error) run)
        {
            Assert.Equal(0, run.ExitCode);
            var output = Lines(run.Output);
            // Every line but the last must be "std". The last line is left for the elapsed time.
            Assert.Equal(Enumerable.Repeat("std", 20000), output.Take(output.Length - 1));
            Assert.True(TimeSpan.TryParse(output.Last(), out _), output.Last());
            Assert.Equal(Enumerable.Repeat("err", 20000), Lines(run.Error));
        }

        [Fact]
        public void NoArgumentWritesBothStreamsThenTheElapsedTime()
        {
            AssertFullRun(Start());
        }

        [Fact]
        public void TimeoutWaitsOneSecondThenWritesTheSameOutput()
        {
            var stopwatch = Stopwatch.StartNew();
            var run = Start("Timeout");
            // The stopwatch also covers dotnet startup, so it can only prove a lower bound of one
            // second.
            Assert.True(stopwatch.Elapsed >= TimeSpan.FromSeconds(1), stopwatch.Elapsed.ToString());
            AssertFullRun(run);
        }

        [Fact]
        public void ExitCodeArgumentsExitWithTheirCode()
        {
            Assert.Equal(10, Start("ExitCode10").ExitCode);
            // The same exit status reads as -1 on Windows and as 255 elsewhere, where only its low
            // eight bits reach the parent.
            Assert.Equal(OperatingSystem.IsWindows() ? -1 : 255, Start("ExitCodeTest").ExitCode);
        }

        [Fact]
        public void ErrorOutputWritesErrorOnStderrOnly()
        {
            var run = Start("ErrorOutput");
            Assert.Equal(0, run.ExitCode);
            // Stdout must be empty as a whole, not just free of non-empty lines.
            Assert.Equal(string.Empty, run.Output);
            Assert.Equal(new[] { "error" }, Lines(run.Error));
        }
    }
}
