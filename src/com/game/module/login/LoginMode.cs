using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.login
{
    /// <summary>
    /// What sign-in tells: the chosen server, the account and its roles, and the switches of the
    /// login reply and the server's configuration (GameConfig).
    /// </summary>
    public class LoginMode : BaseMode<LoginMode>
    {
        /// <summary>Update code: the server list changed.</summary>
        public readonly int UPDATE_SERVER = 1;
        /// <summary>Update code: the role list came (roles).</summary>
        public readonly int UPDATE_ROLE_LIST = 2;

        public int serverId;
        public string serverName = string.Empty;
        public string accname = string.Empty;
        public bool PaymentOpened;
        public bool heartCheck;
        /// <summary>The channel information of the login reply, handed to the store with a payment.</summary>
        public string PayExtentInfo = string.Empty;
        public string commonAuthKey = string.Empty;
        public ushort ServerUpdateVersion;
        /// <summary>Where the servers this account used lately are fetched; empty: none.</summary>
        public string LoginedServerListUrl = string.Empty;
        /// <summary>How many times this device has signed in, this time included.</summary>
        public int LogInNum;
        public List<PRole> roles = new List<PRole>();
    }
}
