// Plain stand-in for a networked label printer: console host for LabelPrinter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace PrinterStandIn
{
    public static class Program
    {
        /// <summary>Options: --address 127.0.0.2 --model TT230SMC --output ./printer-out --port 9100.
        /// Runs until stdin closes or Ctrl+C.</summary>
        public static void Main(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>
            { { "--address", "127.0.0.2" }, { "--model", "TT230SMC" }, { "--output", "./printer-out" }, { "--port", "9100" } };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                settings[args[i]] = args[i + 1];
            }
            Task stdinClosed = Task.Run(() => Console.In.ReadToEnd());
            using (LabelPrinter printer = new LabelPrinter(settings["--address"], settings["--model"], settings["--output"], int.Parse(settings["--port"])))
            {
                printer.Start();
                Console.WriteLine("{0} listening on {1} (ports 21, 80, {2}); jobs go to {3}",
                    settings["--model"], settings["--address"], settings["--port"], Path.GetFullPath(settings["--output"]));
                int shown = 0;
                while (!stdinClosed.Wait(200))
                {
                    IList<string> jobs = printer.Jobs;
                    for (; shown < jobs.Count; shown++)
                    {
                        Console.WriteLine("job: {0} ({1} bytes)", jobs[shown], new FileInfo(jobs[shown]).Length);
                    }
                }
            }
        }
    }
}
