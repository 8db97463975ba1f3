/*
 * Collects Unity error and exception logs on device builds, keeps the newest ten, and sends them
 * to the server in batches. Init registers CaptureLog as the log callback, except in the Windows
 * or macOS editor. CaptureLog stamps each entry with server time and run time and queues it
 * through PushUploadLog. UploadLog is meant to be called repeatedly: at most every 10 seconds it
 * joins the queue, clears it and commits it together with a header from GetLogHeadInfo. Log keeps
 * a separate short list of display lines that OnGUI draws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;

namespace com.game.Public.core
{
    public class DZLog
    {
        static System.Collections.Generic.List<string> mLines = new List<string>();
        static System.Collections.Generic.List<string> mWriteTxt = new List<string>();
        /// <summary>
        /// Set only by Init when running in an editor. When it is true, no log callback is
        /// registered and UploadLog returns at once.
        /// </summary>
        private static bool IsEditor = false;
        static string outpath;

        public DZLog()
        {
        }

        /** 启动初始化 */
        public static void Init()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                IsEditor = true;
                return;
            }

            Application.RegisterLogCallback(CaptureLog);
        }

        /// <summary>
        /// Time.time of the last send. Because it starts at 0, the first send waits until Time.time
        /// reaches 10.
        /// </summary>
        static float lastUpdateTime = 0;
        /** 客户端错误日志提交服务器 */
        public static void UploadLog()
        {
            if (GameConfig.NoUploadError ||
                IsEditor)
            {
                return;
            }

            // Sends only when at least one entry is queued and 10 seconds have passed since the
            // last send, so calling this every frame is cheap. Entries that arrive in between
            // wait, up to the ten-entry cap.
            if (mWriteTxt.Count > 0 && (Time.time - lastUpdateTime) >= 10)
            {
                string info = GetLogHeadInfo();
                
                string txt = mWriteTxt[0];

                for (int i = 1; i < mWriteTxt.Count; i++)
                {
                    txt += mWriteTxt[i]+"\n\n";		
                }

                // The queue is emptied before the commit, so errors raised from here on go into
                // the next batch.
                mWriteTxt.Clear();

                // The request body is the header query string followed by msg=, with the joined
                // entries URL-escaped.
                AppNet.main.DoCommitErrorLog(info + "&msg=" + WWW.EscapeURL(txt));

                lastUpdateTime = Time.time;
            }
        }

        /** unity日志信息回调 */
        private static void CaptureLog(string condition, string stacktrace, LogType type)
        {
            if (GameConfig.NoUploadError)
            {
                return;
            }

            // The server timestamp gives the wall time, and realtimeSinceStartup gives the seconds
            // since the app launched.
            string ff = TimeUtil.GetTimeYyyymmddHhmmss((uint)com.game.module.SystemData.ServerTime.Instance.Timestamp);
            string txt = "\nTime:" + ff + "\nRunTime:" + Time.realtimeSinceStartup.ToString() + "\n" + condition + " \n" + stacktrace;
            // Only Error and Exception entries are queued. Warnings and plain logs are formatted
            // and then dropped.
            if (type == LogType.Error || type == LogType.Exception)
            {
                PushUploadLog(txt);
            }
        }

        public static void PushUploadLog(string str)
        {
            // Caps the queue at 10. When 10 entries are already waiting, the oldest is removed
            // first, so an eleventh error pushes out the first.
            if (mWriteTxt.Count >= 10)
            {
                mWriteTxt.RemoveAt(0);
            }

            mWriteTxt.Add(str);
        }

        public static string GetLogHeadInfo()
        {
            string os = SystemInfo.operatingSystem;
            string device = SystemInfo.deviceModel;
            // Builds a query string with server id, role id and platform, followed by the OS and
            // device names, which are URL-escaped because they may contain spaces.
            string info = "&server_id=" + com.game.module.test.Singleton<com.game.module.login.LoginMode>.Instance.serverId +
            				"&role_id=" + vo.MeVo.instance.Id
            				+ "&platform=" + Assets.Plugins.SDKManager.SDKType.GetValue()
                            + "&os=" + WWW.EscapeURL(os) 
                            + "&device=" + WWW.EscapeURL(device);

            return info;
        }

        /** 游戏内测日志显示 */
        public static void Log(params object[] objs)
        {
            string line = string.Empty;

            // Joins the arguments with ", ". For example, Log(1, "a", true) gives "1, a, True".
            for (int i = 0; i < objs.Length; ++i)
            {
                if (i == 0)
                {
                    line += objs[i].ToString();
                }
                else
                {
                    line += ", " + objs[i].ToString();
                }
            }

            // Lines are kept only in play mode. The trim runs when the count is above 20, before
            // the add, so up to 21 lines stay.
            if (Application.isPlaying)
            {
                if (mLines.Count > 20)
                {
                    mLines.RemoveAt(0);
                }

                mLines.Add(line);
            }
        }

        private void OnGUI()
        {
            GUI.color = Color.red;
            for (int i = 0, imax = mLines.Count; i < imax; ++i)
            {
                GUILayout.Label(mLines[i]);
            }
        }
    }
}
