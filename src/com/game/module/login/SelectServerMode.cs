using System.Collections.Generic;
using com.game.module.test;

namespace com.game.module.login
{
    /// <summary>
    /// The server list (XML from AppNet.serverListUrl: a root element of server elements, read by
    /// ServerInfo) in the order given, and the servers this account used lately.
    /// </summary>
    public class SelectServerMode : BaseMode<SelectServerMode>
    {
        public List<int> serverIdList = new List<int>();
        /// <summary>Null until the recent servers have been fetched.</summary>
        public List<ServerInfo> loginServerList;
        private readonly Dictionary<int, ServerInfo> servers = new Dictionary<int, ServerInfo>();

        /// <summary>Reads the list and tells the views (LoginMode.UPDATE_SERVER).</summary>
        public void SetServerList(string xml)
        {
            serverIdList.Clear();
            servers.Clear();
            XMLNode root = (XMLNode)((XMLNodeList)XMLParser.Parse(xml)["root"])[0];
            XMLNodeList serverNodes = root["server"] as XMLNodeList;
            if (serverNodes != null)
            {
                foreach (XMLNode node in serverNodes)
                {
                    ServerInfo info = new ServerInfo(node);
                    servers[info.Id] = info;
                    serverIdList.Add(info.Id);
                }
            }
            DataUpdate(Singleton<LoginMode>.Instance.UPDATE_SERVER);
        }

        /// <summary>Recent servers by id; ids not in the list are left out.</summary>
        public void SetLoginServers(List<int> ids)
        {
            loginServerList = new List<ServerInfo>();
            foreach (int id in ids)
            {
                ServerInfo info = GetServerInfoByServerId(id);
                if (info != null)
                {
                    loginServerList.Add(info);
                }
            }
        }

        public ServerInfo GetServerInfoByServerId(int id)
        {
            ServerInfo info;
            return servers.TryGetValue(id, out info) ? info : null;
        }

        public ServerInfo GetServerInfoByShowId(int showId)
        {
            foreach (int id in serverIdList)
            {
                if (servers[id].ShowId == showId)
                {
                    return servers[id];
                }
            }
            return null;
        }

        /// <summary>The first recommended server.</summary>
        public ServerInfo GetRecomServer()
        {
            return Find(ServerInfo.SERVER_STATE_REC, false);
        }

        /// <summary>The newest (highest id) new server.</summary>
        public ServerInfo GetNewServer()
        {
            return Find(ServerInfo.SERVER_STATE_NEW, true);
        }

        /// <summary>The recommended server, else the newest new one, else the first of the list.</summary>
        public ServerInfo GetDefaultServer()
        {
            ServerInfo info = GetRecomServer() ?? GetNewServer();
            if (info == null && serverIdList.Count > 0)
            {
                info = servers[serverIdList[0]];
            }
            return info;
        }

        private ServerInfo Find(int state, bool highestId)
        {
            ServerInfo found = null;
            foreach (int id in serverIdList)
            {
                ServerInfo info = servers[id];
                if (info.State == state && (found == null || highestId && info.Id > found.Id))
                {
                    found = info;
                }
            }
            return found;
        }
    }

    /// <summary>The server list's page tabs.</summary>
    public static class ServerListInfo
    {
        /// <summary>Page i holds the servers i*12+1 to (i+1)*12 (SelectServerView's page size).</summary>
        public static string GetTabName(int page)
        {
            return (page * 12 + 1) + "-" + (page + 1) * 12;
        }
    }
}
