/*
 * Acts as a child process whose first argument selects a behavior: a one-second delay, exit code
 * 10 or -1, or one line on standard error with exit code 0. Otherwise it writes 20000 lines each
 * to standard output and standard error in parallel, prints the elapsed time, and exits 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Framework.ProcessBench
{
    class Program
    {
        static void Main(string[] args)
        {
            // Timeout only sleeps and then falls through, so it still runs the parallel writes
            // afterward.
            if (args.Any() && args[0]== "Timeout")
            {
                Thread.Sleep(1000);
            }
            if (args.Any() && args[0] == "ExitCode10")
            {
                Environment.Exit(10);
            }
            if (args.Any() && args[0] == "ExitCodeTest")
            {
                Environment.Exit(-1);
            }
            if (args.Any() && args[0] == "ErrorOutput")
            {
                Console.Error.WriteLine("error");
                Environment.Exit(0);
            }

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            Action printStd = () => Print(20000, Console.Out, "std");
            Action printErr = () => Print(20000, Console.Error, "err");

            List<Action> actions = new List<Action>() { printStd, printErr };

            Parallel.ForEach(actions, a => a());

            stopwatch.Stop();
            // The elapsed time goes to standard output only after all 40000 lines are written.
            Console.WriteLine(stopwatch.Elapsed);
            Environment.Exit(0);
        }

        static void Print(int count,TextWriter writer, string message)
        {
            for (int i = 0; i < count; i++)
            {
                writer.WriteLine(message);
            }
        }
        
    }
}
