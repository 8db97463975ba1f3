/*
 * Static helpers that vibrate the handheld device, and keep the screen awake while the app keeps
 * running in the background.
 */
using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// 手机工具类
    /// </summary>
    public class PhoneUtil
    {
        /// <summary>
        /// 震动
        /// </summary>
        public static void Vibrate(){
            Handheld.Vibrate();
        }

        /// <summary>
        /// 不休眠
        /// </summary>
        public static void DonotSleep()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.runInBackground = true;
        }
    }
}
