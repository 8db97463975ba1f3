using com.game;
using com.net;
using com.net.interfaces;
using UnityEngine;
using com.game.utils;

namespace com.game
{
    /// <summary>
    /// Static holder for connection settings and the game socket; the constructor holds no state.
    /// </summary>
    public class AppNet
    {
        public static string ip;
        public static int port;
        public static int bitLen;
        public static int uniq = 99;
        public static Main main;
        /*战斗网路连接
         * */
        public static ISocket gameNet;
        public static string serverListUrl;
        public static string errorLogUrl;

        /// <summary>
        /// Reads the settings file (key=value lines, '#' starts a comment): game_ip, game_port,
        /// server_list_url and error_log_url set the fields above; every pair is returned for the
        /// caller's own keys.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> LoadSettings(string path)
        {
            var settings = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string line in System.IO.File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || eq < 0) continue;
                settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            ip = settings["game_ip"];
            port = int.Parse(settings["game_port"]);
            serverListUrl = settings["server_list_url"];
            errorLogUrl = settings["error_log_url"];
            return settings;
        }

        public AppNet()
        {

        }
    }
}
