using System;
using System.IO;

namespace Play
{
    /// <summary>
    /// Boots the game, then runs one command a line from the file given, else from stdin.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            var echo = args.Length > 0 || Console.IsInputRedirected;
            Session.Start();
            string line;
            while (!UnityEngine.EngineLoop.QuitRequested && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }

                if (echo)
                {
                    Console.WriteLine("> " + line);
                }

                Console.Write(Session.Do(line));
            }
        }
    }
}
