using System;
using System.Diagnostics;
using System.IO;

namespace TestSupport
{
    /// <summary>
    /// Starts a program that the test project references, from beside the tests, as its users do,
    /// and reads its stdout and stderr together.
    /// </summary>
    internal static class ProgramRun
    {
        public static (int ExitCode, string Output, string Error) Start(string assemblyName, params string[] args)
        {
            var startInfo = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, assemblyName + ".dll"));
            foreach (var arg in args)
            {
                startInfo.ArgumentList.Add(arg);
            }
            using (var process = Process.Start(startInfo))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEndAsync();
                process.WaitForExit();
                return (process.ExitCode, output.Result, error.Result);
            }
        }
    }
}
