/*
 * Fetches update-announcement text from the URL held in UpdateAnnounceMode. It stores the text in
 * that mode and shows it through UpdateAnnounceView. The automatic display after a fetch shows
 * only when the mode's CanShowAnnounce allows it, while a click always shows it.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    public class UpdateAnnounceControl : BaseControl<UpdateAnnounceControl>
    {
        public void GetAnnounce()
        {
            CoroutineManager.StartCoroutine(RequestServerInfo(Singleton<UpdateAnnounceMode>.Instance.URL), true);
        }

        public void ShowAnnounce(bool bClick)
        {
            // A click forces the window open, and an automatic call depends on the mode's
            // CanShowAnnounce flag.
            if (bClick || Singleton<UpdateAnnounceMode>.Instance.CanShowAnnounce)
            {
                Singleton<UpdateAnnounceView>.Instance.ShowWindow(Singleton<UpdateAnnounceMode>.Instance.Title, Singleton<UpdateAnnounceMode>.Instance.Content);
            }
        }

        /**
         * 获取公告信息
         */

        private System.Collections.IEnumerator RequestServerInfo(string url)
        {
            WWW request = new WWW(url);

            // The coroutine pauses here until the download finishes.
            yield return request;

            // On a failed download nothing is saved or shown. On success the text is stored before
            // ShowAnnounce reads the title and content from the mode.
            if (request.error == null)
            {
                string announceText = request.text;

                Singleton<UpdateAnnounceMode>.Instance.SaveAnnounce(announceText);
                request.Dispose();
                // 显示公告
                ShowAnnounce(false);
            }
        }
    }
}
