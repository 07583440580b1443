/*
 * Command-line entry point that takes a directory, a change level and an optional file pattern,
 * runs the matching change on the files, and reports the outcome on the console and through the
 * exit code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace VirtualDeveloper {
    [DebuggerNonUserCode]
    public static class Program {
        private static void Main(string[] args)
        {
            // Both the directory and the method name are required; if either is missing the
            // program exits with -1 before any file is touched.
            if (args.Count() < 2)
            {
                Console.Error.WriteLine("arg directory path and method are mandatories");
                Environment.Exit(-1);
            }
            try
            {
                Run(args);
            }
            catch (Exception exception)
            {
                // Failures inside Parallel.ForEach arrive wrapped in an AggregateException, whose
                // message is generic rather than the inner one.
                Console.Error.WriteLine("error : {0}", exception.Message);
                Environment.Exit(-1);
            }
        }

        private static void Run(IList<string> args)
        {
            string directory = args[0];
            string method = args[1];
            // The optional third argument is a search pattern, and "*.cs" is used when it is
            // absent.
            string filter = args.Count() > 2 ? args[2] : "*.cs";
            IWorkingDeveloper developer = new WorkingDeveloper(directory, filter);
            switch (method) {
            case "little":
                developer.LittleChanges();
                break;
            case "big":
                developer.BigChanges();
                break;
            case "standard":
                developer.StandardChanges ();
                break;
            // An unknown method exits with -1 before any file is read or written.
            default:
                Console.Error.WriteLine("method must be little, big or standard");
                Environment.Exit(-1);
                break;
            }
            Console.WriteLine("successfull");
            Environment.Exit(0);
        }
    }
}
