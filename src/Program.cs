/*
 * Runs the print spool from the command line: an optional first argument sets the spool root, then
 * the sessions root is printed and exit code 0 returned.
 */
using System;
using System.IO;

namespace Print_SCP
{
    internal static class Program
    {
        internal static int Main(string[] args)
        {
            // Only these three exception types become exit code 1; any other exception propagates
            // out of Main.
            try
            {
                if (args.Length > 0)
                    PrintSpool.Configure(args[0]);
            }
            catch (Exception e) when (e is ArgumentException || e is IOException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            Console.WriteLine(PrintSpool.SessionsRoot);
            return 0;
        }
    }
}
