/*
 * Runs the server selection window. Init hooks every server row to SelectServer and hides the page
 * tab template, then calls UpdateServerData directly to draw the window for the first time. The
 * same handler is attached to SelectServerMode.dataUpdated while the view is registered, so new
 * server data redraws the window. The chosen server lives in LoginView's Info, shared through the
 * Info property, and SelectServer writes the pick there before closing. The logged-in toggle shows
 * recently used servers and first fetches them over the network when that list has not been loaded
 * yet.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.login
{
    public class SelectServerView : BaseView<SelectServerView>
    {
        /// <summary>
        /// Rows under firstList: child 0 shows the currently chosen Info, child 1 the new server
        /// and child 2 the recommended server.
        /// </summary>
        private GameObject lastSVObj;
        private GameObject defaultSVObj;
        private GameObject newSVObj;

        private GameObject tabModel;
        private UIGrid grid;
        /// <summary>
        /// Zero-based index of the page shown in severList; it is set from the checked tab's name
        /// and clamped in UpdateServerData.
        /// </summary>
        private int curPage;
        /// <summary>
        /// The length of this array, 12, is also the page size used to split serverIdList into
        /// pages and tabs.
        /// </summary>
        private GameObject[] severList = new GameObject[12];
        /// <summary>
        /// At most ten recently logged-in servers can be shown, one per row.
        /// </summary>
        private GameObject[] loginServerList = new GameObject[10];

        private UIToggle chkLoginServer;
        private UILabel labLoginServer;

        public override string url
        {
            get { return "UI/ServerList/ServerListView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The selection is not stored on this view, so LoginView reads the same value after this
        /// window closes.
        /// </summary>
        private ServerInfo Info
        {
            get { return Singleton<LoginView>.Instance.Info; }
            set { Singleton<LoginView>.Instance.Info = value; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (obj) => { CloseView(); };

            lastSVObj = FindChild("firstList/0");
            lastSVObj.GetComponent<Button>().onClick = SelectServer;
            newSVObj = FindChild("firstList/1");
            newSVObj.GetComponent<Button>().onClick = SelectServer;
            defaultSVObj = FindChild("firstList/2");
            defaultSVObj.GetComponent<Button>().onClick = SelectServer;
            for (int i = 0; i < 12; ++i)
            {
                severList[i] = FindChild("severList/" + i);
                severList[i].GetComponent<Button>().onClick = SelectServer;
            }

            for (int i = 0; i < 10; ++i)
            {
                // Children of loginList are numbered from 1, so array slot i uses child i+1. Each
                // row stays hidden until ShowLoginServer has data for it.
                loginServerList[i] = FindChild("loginList/" + (i + 1));
                loginServerList[i].SetActive(false);
                loginServerList[i].GetComponent<Button>().onClick = SelectServer;
            }

            chkLoginServer = FindInChild<UIToggle>("logined");
            chkLoginServer.startsActive = false;
            labLoginServer = FindInChild<UILabel>("loginList/login_server/name");
            EventDelegate.Add(chkLoginServer.onChange, LoginServerOnClick);

            grid = FindInChild<UIGrid>("left/Grid");
            tabModel = FindChild("left/Grid/0");
            // Tabs are found by the zero-padded name "{0:D5}", so renaming the template to page
            // 0's name lets UpdateServerData reuse it as the first tab instead of cloning it.
            tabModel.name = "00000";
            tabModel.SetActive(false);

            // Draws with whatever data SelectServerMode holds now, as if an UPDATE_SERVER event
            // had arrived.
            UpdateServerData(null, Singleton<LoginMode>.Instance.UPDATE_SERVER);
        }

        private void OnStateChange(bool state)
        {
            if (state)
            {
                // Tab names are zero-padded page numbers, so "00002" parses to page 2. The page is
                // redrawn only when a tab becomes checked, not when it is unchecked.
                curPage = int.Parse(UIToggle.current.name);
                InitCurPath();
            }
        }

        private void LoginServerOnClick()
        {
            UIToggle toggle = UIToggle.current;
            // onChange fires on both check and uncheck, so the list is filled only when this
            // toggle turns on.
            if (toggle.Equals(chkLoginServer) && toggle.value)
            {
                ShowLoginServer();
            }
        }

        private void ShowLoginServer()
        {
            List<ServerInfo> loginedServers = Singleton<SelectServerMode>.Instance.loginServerList;
            // A null list means it was never fetched. The request's callback stores the ids and
            // calls this method again to draw the rows.
            if (loginedServers == null)
            {
                RequestLoginedServerList();
                return;
            }
            for (int i = 0; i < loginServerList.Length; ++i)
            {
                if (i < loginedServers.Count)
                {
                    loginServerList[i].SetActive(true);
                    SetServerInfo(loginServerList[i], loginedServers[i]);
                }
                else
                {
                    loginServerList[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// 请求最近登陆的服务器列表
        /// </summary>
        public void RequestLoginedServerList()
        {
            string url = Singleton<LoginMode>.Instance.LoginedServerListUrl;
            // With no URL configured nothing is requested, and the recent rows keep their current
            // state.
            if (url == string.Empty)
            {
                return;
            }
            // The waiting view opens before the request and closes first thing in the callback,
            // whatever the response is.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            CoroutineManager.StartCoroutine(LoginControl.RequestCommonAuth(url, delegate(string result) 
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

                // An empty response counts as failure: a message is shown and the stored list
                // stays as it was.
                if (result == string.Empty)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("SelectServerView_400"),
                                            com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }
                LitJson.JsonData json = LitJson.JsonMapper.ToObject(result);
                if (json.IsObject)
                {
                    LitJson.JsonData item;
                    // The expected shape is {"result":0,"list":[server ids]}. Any other result
                    // code is dropped with no message, and a list that is not an array stores an
                    // empty id list.
                    int resultCode = (int)json["result"];
                    if (resultCode == 0)
                    {
                        List<int> serverList = new List<int>();
                        item = json["list"];
                        if (item != null && item.IsArray)
                        {
                            for (int i = 0; i < item.Count; ++i)
                            {
                                serverList.Add((int)item[i]);
                            }
                        }
                        Singleton<SelectServerMode>.Instance.SetLoginServers(serverList);
                        ShowLoginServer();
                    }
                }
            }), true);
        }

        /// <summary>
        /// 绘制服务器列表
        /// </summary>
        private void InitCurPath()
        {
            List<int> idList = Singleton<SelectServerMode>.Instance.serverIdList;
            for (int i = 0; i < severList.Length; ++i)
            {
                severList[i].SetActive(false);
                // Maps a row to its position in the full id list: on page 2, row 3 is index 3 +
                // 2*12 = 27. Rows are hidden first and shown again only when the id resolves to a
                // ServerInfo.
                int index = i + curPage * severList.Length;
                if (index < idList.Count)
                {
                    ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(idList[index]);
                    if (info != null)
                    {
                        SetServerInfo(severList[i], info);
                        severList[i].SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 选择一个区服
        /// </summary>
        private void SelectServer(GameObject obj)
        {
            // The id label holds ShowId as written by SetServerInfo, so the lookup goes by show id
            // and not by the internal Id.
            string s_id = NGUITools.FindInChild<UILabel>(obj, "id").text;
            int showId = int.Parse(s_id);
            ServerInfo info = Singleton<SelectServerMode>.Instance.GetServerInfoByShowId(showId);
            if (info == null)
            {
                return;
            }
            Info = info;
            // LoginView is refreshed only while it is open; otherwise it picks up the new Info the
            // next time it reads it.
            if (Singleton<LoginView>.Instance.IsOpened)
            {
                Singleton<LoginView>.Instance.SetCurrentServerInfo();
            }
            CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler, or this handler stays attached to the
            // shared mode singleton.
            Singleton<SelectServerMode>.Instance.dataUpdated += UpdateServerData;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<SelectServerMode>.Instance.dataUpdated -= UpdateServerData;
        }

        private void UpdateServerData(object send, int code)
        {
            if (code == Singleton<LoginMode>.Instance.UPDATE_SERVER)
            {
                // Fallback chain: first re-resolve the current Info by its Id in the new data,
                // then try LoginView's ServerId, then take the default server.
                if (Info != null)
                {
                    Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Info.Id);
                }
                if (Info == null)
                {
                    Info = Singleton<SelectServerMode>.Instance.GetServerInfoByServerId(Singleton<LoginView>.Instance.ServerId);
                }
                if (Info == null)
                {
                    Info = Singleton<SelectServerMode>.Instance.GetDefaultServer();
                }

                if (Info != null)
                {
                    // The current-server row is filled whenever a server was resolved. The new and
                    // recommended rows are only switched on when such a server exists; nothing
                    // here switches them off.
                    SetServerInfo(lastSVObj, Info);

                    ServerInfo info = Singleton<SelectServerMode>.Instance.GetNewServer();
                    if (info != null)
                    {
                        SetServerInfo(newSVObj, info);
                        newSVObj.SetActive(true);
                    }
                    info = Singleton<SelectServerMode>.Instance.GetRecomServer();
                    if (info != null)
                    {
                        SetServerInfo(defaultSVObj, info);
                        defaultSVObj.SetActive(true);
                    }
                }
                List<int> idList = Singleton<SelectServerMode>.Instance.serverIdList;
                // Ceiling division into pages of 12: 25 ids give (25 + 11) / 12 = 3 pages, and 0
                // ids give 0.
                int pageCount = (idList.Count + severList.Length - 1) / severList.Length;
                // Keeps the open page valid after the list shrinks. With no pages at all, curPage
                // keeps its value and InitCurPath hides every row.
                if (curPage >= pageCount && pageCount > 0)
                {
                    curPage = pageCount - 1;
                }
                if (idList.Count > 0)
                {
                    // Starts from the larger of the last page index and the last existing child
                    // index, so tabs left over from a longer list are hidden. With 3 pages and 5
                    // children, i runs from 4 down, and 4 and 3 are hidden.
                    for (int i = Mathf.Max(pageCount - 1, (int)grid.transform.childCount - 1); i >= 0; --i)
                    {
                        string name = string.Format("{0:D5}", i);
                        GameObject tabObj = NGUITools.FindChild(grid.gameObject, name);
                        if (i >= pageCount)
                        {
                            tabObj.SetActive(false);
                        }
                        else
                        {
                            if (tabObj == null)
                            {
                                // A missing tab is cloned from the template. Its parent, scale and
                                // position are reset so the grid can lay it out.
                                tabObj = GameObject.Instantiate(tabModel) as GameObject;
                            }
                            tabObj.transform.parent = grid.transform;
                            tabObj.transform.localScale = Vector3.one;
                            tabObj.transform.localPosition = Vector3.zero;
                            tabObj.name = name;
                            int start = i * severList.Length;
                            int end = (i + 1) * severList.Length - 1;
                            if (end >= idList.Count)
                            {
                                end = idList.Count - 1;
                            }
                            UILabel tabLabel = NGUITools.FindInChild<UILabel>(tabObj, "name");
                            // The tab caption comes from ServerListInfo.GetTabName for the page
                            // index.
                            tabLabel.text = ServerListInfo.GetTabName(i);
                            tabObj.GetComponent<UIToggle>().onStateChange = OnStateChange;
                            tabObj.SetActive(true);
                        }
                    }
                }
                // Re-layout follows the tab changes, and the current page is redrawn even when
                // there are no ids.
                grid.Reposition();
                InitCurPath();
            }
        }

        private void SetServerInfo(GameObject rowObj, ServerInfo info)
        {
            string stateColor = info.ServerStateStr();
            // This label is what SelectServer parses back to find the server, so it must hold
            // ShowId.
            NGUITools.FindInChild<UILabel>(rowObj, "id").text = info.ShowId.ToString();
            NGUITools.FindInChild<UILabel>(rowObj, "name").text = info.Name;
            NGUITools.FindInChild<UILabel>(rowObj, "state").text = info.ServerStateStr(stateColor);
            NGUITools.FindInChild<UISprite>(rowObj, "icon").spriteName = info.GetIconName();
        }
    }
    
    /// <summary>
    /// One server entry, with its address, display id and a state code from 1 to 6 given by the
    /// constants below.
    /// </summary>
    public class ServerInfo
    {
        public static int SERVER_STATE_NEW = 1;         //新服
        public static int SERVER_STATE_REC = 2;         //推荐
        public static int SERVER_STATE_BUSY = 3;        //繁忙
        public static int SERVER_STATE_CLOSE = 4;       //合服/关闭
        public static int SERVER_STATE_NORMAL = 5;      //正常
        public static int SERVER_STATE_PREPARE_OPEN = 6;      //未开服/未开放

        public ServerInfo(){}
        /// <summary>
        /// Built from a server node's attributes. id, show_id, port and state must be integer text,
        /// or int.Parse throws.
        /// </summary>
        public ServerInfo(XMLNode server)
        {
            Id = int.Parse(server["@id"].ToString());
            ShowId = int.Parse(server["@show_id"].ToString());
            Name = server["@name"].ToString();
            IP = server["@ip"].ToString();
            Port = int.Parse(server["@port"].ToString());
            State = int.Parse(server["@state"].ToString());
            StateDesc = server["@state_desc"].ToString();
            OpenTime = server["@open_time"].ToString();
        }

        public int Id { get; set; }
        public int ShowId { get; set; }
        public string Name { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public int State { get; set; }
        public string StateDesc { get; set; }
        public string OpenTime { get; set; }

        /// <summary>
        /// Picks the localized word for State, which is empty for an unknown code, and formats it
        /// into color, which must contain {0}. With no color given, for example with State 5, the
        /// result is "[279800]" plus the word plus "[-]".
        /// </summary>
        public string ServerStateStr(string color = "", bool needHigh = false)
        {
            string stateText = string.Empty;
            if (State == SERVER_STATE_NEW)
            {
                stateText = LanguageManager.GetWord("ServerInfo_100");
            }
            else if (State == SERVER_STATE_REC)
            {
                stateText = LanguageManager.GetWord("ServerInfo_200");
            }
            else if (State == SERVER_STATE_BUSY)
            {
                stateText = LanguageManager.GetWord("ServerInfo_300");
            }
            else if (State == SERVER_STATE_CLOSE)
            {
                stateText = LanguageManager.GetWord("ServerInfo_400");
            }
            else if (State == SERVER_STATE_NORMAL)
            {
                stateText = LanguageManager.GetWord("ServerInfo_500");
            }
            else if (State == SERVER_STATE_PREPARE_OPEN)
            {
                stateText = LanguageManager.GetWord("ServerInfo_600");
            }
            if (color == string.Empty)
            {
                color = GetStateColor(needHigh);
            }
            return string.Format(color, stateText);
        }

        /// <summary>
        /// Returns an NGUI colour markup template. needHigh changes only the new, recommended and
        /// normal colours. Closed and not-yet-open share grey, and unknown codes keep the orange
        /// default.
        /// </summary>
        public string GetStateColor(bool needHigh = false)
        {
            string color = "[ff7000]{0}[-]";
            if (State == SERVER_STATE_NEW)
            {
                if (needHigh) color = "[ff6799]{0}[-]";
                else color = "[ff7000]{0}[-]";
            }
            else if (State == SERVER_STATE_REC || State == SERVER_STATE_NORMAL)
            {
                if (needHigh) color = "[00d124]{0}[-]";
                else color = "[279800]{0}[-]";
            }
            else if (State == SERVER_STATE_BUSY)
            {
                color = "[ff0000]{0}[-]";
            }
            else if (State == SERVER_STATE_CLOSE)
            {
                color = "[7c7c7c]{0}[-]";
            }
            else if (State == SERVER_STATE_PREPARE_OPEN)
            {
                color = "[7c7c7c]{0}[-]";
            }
            return color;
        }

        public string GetIconName()
        {
            // Every state returns icon_page_2 except closed, which returns icon_page_4.
            if (State == SERVER_STATE_REC || State == SERVER_STATE_NEW)
            {
                return "icon_page_2";
            }
            else if (State == SERVER_STATE_NORMAL)
            {
                return "icon_page_2";
            }
            else if (State == SERVER_STATE_BUSY)
            {
                return "icon_page_2";
            }
            else if (State == SERVER_STATE_CLOSE)
            {
                return "icon_page_4";
            }
            return "icon_page_2";
        }
    }
}
