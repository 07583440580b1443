/*
 * Runs the VirtualDeveloper program through ProgramRun.Start on a temporary folder that the
 * constructor fills and Dispose deletes. A file counts as changed when its text no longer equals
 * Code, so ChangedFiles reports just the files a run rewrote. The tests check which share of the
 * .cs files each method word changes, that a third argument replaces the file filter, and the exit
 * code and stderr message of each usage error.
 */
using System;
using System.IO;
using System.Linq;
using TestSupport;
using Xunit;

namespace VirtualDeveloper.Tests
{
    /// <summary>
    /// Runs the program on a folder of its own: twelve C# files, half of them in a subfolder, and
    /// one text file that the default filter leaves out.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        // Forty lines: a random pass leaves a chosen file as it was only by a vanishing chance.
        private static readonly string Code =
            string.Join(Environment.NewLine, Enumerable.Range(1, 40).Select(i => "int line" + i + ";"));

        /// <summary>
        /// The program's failure status reads as -1 on Windows and as 255 elsewhere, where only its
        /// low eight bits reach the parent.
        /// </summary>
        private static readonly int FailureExitCode = OperatingSystem.IsWindows() ? -1 : 255;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh folder of its own.
        /// </summary>
        private readonly string directory = Directory.CreateTempSubdirectory("VirtualDeveloper").FullName;

        public ProgramTests()
        {
            Directory.CreateDirectory(Path.Combine(directory, "sub"));
            for (var i = 0; i < 12; i++)
            {
                // Even indexes go into "sub" and odd ones into the root. Combining with an empty
                // string leaves the root path unchanged.
                File.WriteAllText(Path.Combine(directory, i % 2 == 0 ? "sub" : string.Empty, "file" + i + ".cs"), Code);
            }
            File.WriteAllText(Path.Combine(directory, "notes.txt"), Code);
        }

        public void Dispose()
        {
            Directory.Delete(directory, true);
        }

        private static (int ExitCode, string Output, string Error) Start(params string[] args)
            => ProgramRun.Start("VirtualDeveloper", args);

        private string[] ChangedFiles()
            => Directory.GetFiles(directory, "*", SearchOption.AllDirectories)
                .Where(file => File.ReadAllText(file) != Code).OrderBy(file => file).ToArray();

        [Theory]
        [InlineData("big", 1)]
        [InlineData("standard", 2)]
        [InlineData("little", 6)]
        public void EachWordChangesItsShareOfTheMatchingFiles(string word, int every)
        {
            var run = Start(directory, word);

            Assert.Equal((0, "successfull"), (run.ExitCode, run.Output.Trim()));
            // Every every-th file in Directory.GetFiles order is expected to change. "big" takes
            // all twelve, "standard" takes indexes 1, 3, … 11, and "little" takes indexes 5 and
            // 11.
            var expected = Directory.GetFiles(directory, "*.cs", SearchOption.AllDirectories)
                .Where((file, index) => (index + 1) % every == 0).OrderBy(file => file);
            Assert.Equal(expected, ChangedFiles());
        }

        [Fact]
        public void AFilterArgumentPicksOtherFiles()
        {
            var run = Start(directory, "big", "*.txt");

            Assert.Equal(0, run.ExitCode);
            Assert.Equal(new[] { Path.Combine(directory, "notes.txt") }, ChangedFiles());
        }

        [Fact]
        public void UsageErrorsExitWithTheirMessage()
        {
            var run = Start();
            Assert.Equal((FailureExitCode, "arg directory path and method are mandatories"), (run.ExitCode, run.Error.Trim()));

            run = Start(directory, "huge");
            Assert.Equal((FailureExitCode, "method must be little, big or standard"), (run.ExitCode, run.Error.Trim()));
            // A rejected method word must leave every file untouched.
            Assert.Empty(ChangedFiles());

            var missing = Path.Combine(directory, "missing");
            run = Start(missing, "big");
            Assert.Equal(FailureExitCode, run.ExitCode);
            // A missing directory fails with a message that names the path it was given.
            Assert.StartsWith("error : ", run.Error);
            Assert.Contains(missing, run.Error);
        }
    }
}
