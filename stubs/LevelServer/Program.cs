// Stand-in for the game's daily-level server: runs Server on the port of the first argument or LEVEL_SERVER_PORT (1367).
using System;
using System.IO;
using System.Threading;

namespace LevelServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("LEVEL_SERVER_PORT") ?? "1367");
            var server = new Server();
            server.Start(port);
            Console.WriteLine($"Level server on http://127.0.0.1:{port}/");

            // Runs until Ctrl+C or the end of stdin. A `&` job reads /dev/null, whose end would come at once.
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            if (new FileInfo("/proc/self/fd/0").LinkTarget != "/dev/null")
            {
                new Thread(() =>
                {
                    Console.In.ReadToEnd();
                    done.Set();
                }) { IsBackground = true }.Start();
            }

            done.Wait();
            server.Stop();
        }
    }
}
