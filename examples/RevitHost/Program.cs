/*
 * Console entry point that opens the described document and loads the add-in, which is
 * GaldeLio.dll beside the executable unless a third argument names another. It then starts the
 * add-in, runs the named command and shuts down, reporting each step on standard output.
 */
using System;
using System.IO;

namespace RevitHost
{
    public static class Program
    {
        /// <summary>RevitHost &lt;document description&gt; &lt;command class&gt; [add-in assembly]</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: RevitHost <document description.xml> <command class> [add-in.dll]");
                return 2;
            }
            var session = new Session(Console.Out);
            session.Open(args[0]);
            session.LoadAddIn(args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldeLio.dll"));
            session.StartUp();
            session.Run(args[1]);
            session.ShutDown();
            // Only a usage error returns nonzero; a failed start-up or command still returns 0.
            return 0;
        }
    }
}
