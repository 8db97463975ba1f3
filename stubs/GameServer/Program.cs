// Stand-in for the game server: the console program that starts it.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// GameServer WORLD_SCRIPT [SETTINGS]: listens on game_port of the settings file
        /// (default res/settings.txt) and serves HTTP on the port of its server_list_url.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: GameServer WORLD_SCRIPT [SETTINGS]");
                return 2;
            }
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(args.Length > 1 ? args[1] : "res/settings.txt"))
            {
                int eq = line.IndexOf('=');
                if (!line.TrimStart().StartsWith("#") && eq > 0)
                    settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            Server server = new Server(Script.Parse(Script.Read(args[0])), Console.Out);
            server.Start(int.Parse(settings["game_port"]), new Uri(settings["server_list_url"]).Port);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
