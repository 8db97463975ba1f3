using com.game;
using com.net;
using com.net.interfaces;
using com.net.StandLine;
using com.net.web;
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

        public AppNet()
        {

        }
    }
}
