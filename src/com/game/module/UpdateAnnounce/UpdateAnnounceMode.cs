using System;
using com.game;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    /// <summary>
    /// The update notice fetched over HTTP: its first line is the title, the rest the content.
    /// It is shown unasked only when it differs from the notice saved before.
    /// </summary>
    public class UpdateAnnounceMode : BaseMode<UpdateAnnounceMode>
    {
        private const string SavedKey = "UpdateAnnounce";

        public string Title;
        public string Content;
        public bool CanShowAnnounce;

        /// <summary>The notice lies beside the server list, on the same host.</summary>
        public string URL
        {
            get { return new Uri(new Uri(AppNet.serverListUrl), "announce").ToString(); }
        }

        public void SaveAnnounce(string text)
        {
            text = text ?? string.Empty;
            int eol = text.IndexOf('\n');
            Title = (eol < 0 ? text : text.Substring(0, eol)).Trim();
            Content = eol < 0 ? string.Empty : text.Substring(eol + 1).Trim();
            CanShowAnnounce = PlayerPrefs.GetString(SavedKey) != text;
            PlayerPrefs.SetString(SavedKey, text);
        }
    }
}
