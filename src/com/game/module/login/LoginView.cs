/*
 * Runs the start screen. On opening it asks for the server list and the update notice while no
 * servers are known, then shows the chosen server. When SelectServerMode reports a new list,
 * UpdateServerData picks the server last used on this device, or else the default, and redraws it.
 * The start button trims the account name and, when both a server and a name are present, passes
 * them to LoginControl.Login.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.login
{
    /// <summary>
    /// The start screen: the chosen server (the server list opens over it), the account name and
    /// the start button that signs in.
    /// </summary>
    public class LoginView : BaseView<LoginView>
    {
        private UILabel labServerName;
        private UILabel labServerState;
        private UIInput inpAccount;

        /// <summary>The chosen server (SelectServerView sets it too).</summary>
        public ServerInfo Info { get; set; }

        /// <summary>The server last signed in to on this device.</summary>
        public int ServerId
        {
            // PlayerPrefs.GetInt gives 0 for a key that was never saved, so on a first run the
            // lookup in UpdateServerData asks for id 0 and normally falls back to the default
            // server.
            get { return PlayerPrefs.GetInt("ServerId"); }
        }

        public override string url
        {
            get { return "UI/Login/LoginView.assetbundle"; }
        }

        protected override void Init()
        {
            labServerName = FindInChild<UILabel>("server/name");
            labServerState = FindInChild<UILabel>("server/state");
            inpAccount = FindInChild<UIInput>("account");
            // Fills in the last account name; a key that was never saved gives an empty string.
            inpAccount.value = PlayerPrefs.GetString("Account");
            FindInChild<Button>("server").onClick = (obj) => { Singleton<SelectServerView>.Instance.OpenView(); };
            FindInChild<Button>("btn_start").onClick = StartOnClick;
        }

        protected override void HandleAfterOpenView()
        {
            // The list and the notice are fetched only while no server is known; later openings
            // reuse the list already held.
            if (Singleton<SelectServerMode>.Instance.serverIdList.Count == 0)
            {
                Singleton<LoginControl>.Instance.RequestServerList();
                Singleton<Com.Game.Module.UpdateAnnounce.UpdateAnnounceControl>.Instance.GetAnnounce();
            }
            SetCurrentServerInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated += UpdateServerData;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated -= UpdateServerData;
        }

        /// <summary>A new list: the server last used if listed, else the default one.</summary>
        private void UpdateServerData(object sender, int code)
        {
            // Only UPDATE_SERVER changes the chosen server; other codes are ignored.
            if (code == Singleton<LoginMode>.Instance.UPDATE_SERVER)
            {
                Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(ServerId)
                       ?? Singleton<SelectServerMode>.Instance.GetDefaultServer();
                SetCurrentServerInfo();
            }
        }

        public void SetCurrentServerInfo()
        {
            labServerName.text = Info == null ? string.Empty : Info.Name;
            labServerState.text = Info == null ? string.Empty : Info.ServerStateStr();
        }

        private void StartOnClick(GameObject obj)
        {
            string account = inpAccount.value.Trim();
            // Does nothing while no server is chosen (Info is null) or the name is blank; a name
            // made only of spaces is empty after the trim.
            if (Info == null || account == string.Empty)
            {
                return;
            }
            Singleton<LoginControl>.Instance.Login(account, Info);
        }
    }
}
