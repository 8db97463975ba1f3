using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.game.cmd;
using com.game.module.rolecreate;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.login
{
    /// <summary>
    /// Module 1: the server list, sign-in on the chosen server, the role list, making a role and
    /// entering the world with it; then the heartbeat. The server also tells why it refuses or
    /// stops the game, the login queue and its configuration (GameConfig).
    /// </summary>
    public class LoginControl : BaseControl<LoginControl>
    {
        public delegate void RequestCommonAuthCallback(string result);

        /// <summary>Other players walk about at random (then they show no meditation effect).</summary>
        public bool NeedRandomRun;

        private const float HeartInterval = 10f;
        private float heartSentAt;
        private float lastDelay;
        private bool inWorld;
        private PRole newRole;

        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_1_0, Fun_1_0);
            AppNet.main.addCMD(CMD.CMD_1_1, Fun_1_1);
            AppNet.main.addCMD(CMD.CMD_1_2, Fun_1_2);
            AppNet.main.addCMD(CMD.CMD_1_3, Fun_1_3);
            AppNet.main.addCMD(CMD.CMD_1_4, Fun_1_4);
            AppNet.main.addCMD(CMD.CMD_1_5, Fun_1_5);
            AppNet.main.addCMD(CMD.CMD_1_6, Fun_1_6);
            AppNet.main.addCMD(CMD.CMD_1_7, Fun_1_7);
            AppNet.main.addCMD(CMD.CMD_1_8, Fun_1_8);
            AppNet.main.addCMD(CMD.CMD_1_9, Fun_1_9);
            AppNet.main.addCMD(CMD.CMD_1_20, Fun_1_20);
            AppNet.main.addCMD(CMD.CMD_1_21, Fun_1_21);
            AppNet.main.addCMD(CMD.CMD_1_30, Fun_1_30);
            AppNet.main.addCMD(CMD.CMD_4_1, Fun_4_1);
        }

        /// <summary>Fetches the server list into SelectServerMode.</summary>
        public void RequestServerList()
        {
            CoroutineManager.StartCoroutine(RequestCommonAuth(AppNet.serverListUrl, delegate(string result)
            {
                if (result == string.Empty)
                {
                    MessageManager.Show(LanguageManager.GetWord("LoginControl_100"));
                    return;
                }
                Singleton<SelectServerMode>.Instance.SetServerList(result);
            }), true);
        }

        /// <summary>Connects to the server and signs in with the account.</summary>
        public void Login(string account, ServerInfo server)
        {
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.serverId = server.Id;
            mode.serverName = server.Name;
            mode.accname = account;
            inWorld = false;
            PlayerPrefs.SetInt("ServerId", server.Id);
            PlayerPrefs.SetString("Account", account);
            AppNet.ip = server.IP;
            AppNet.port = server.Port;
            AppNet.main.Connect(delegate(string status)
            {
                if (status == NetSocket.CONNECTED)
                {
                    MemoryStream msdata = new MemoryStream();
                    Module_1.write_1_1(msdata, account, (uint)server.Id);
                    AppNet.gameNet.send(msdata, 1, 1);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("LoginControl_200"));
                }
            });
        }

        /// <summary>Signed in (code 0) or refused.</summary>
        private void Fun_1_1(INetData data)
        {
            LoginLoginMsg_1_1 msg = new LoginLoginMsg_1_1();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginControl_30" + msg.code));
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.PaymentOpened = msg.paymentOpened;
            mode.heartCheck = msg.heartCheck;
            mode.accname = msg.accname;
            mode.PayExtentInfo = string.Join("|", msg.channelInfo.ToArray());
            mode.LogInNum = PlayerPrefs.GetInt("LogInNum") + 1;
            PlayerPrefs.SetInt("LogInNum", mode.LogInNum);
            MeVo.instance.serverId = msg.serverId;
            MeVo.instance.accountName = msg.accname;
            MeVo.instance.qqZoneId = msg.qqZoneid;
            if (msg.heartCheck)
            {
                CoroutineManager.StartCoroutine(Heart(AppNet.gameNet), true);
            }
        }

        /// <summary>
        /// The roles of the account on this server: the first is taken into the world; with none,
        /// one is made (the intro, then RoleCreateView).
        /// </summary>
        private void Fun_1_2(INetData data)
        {
            LoginSelectRoleMsg_1_2 msg = new LoginSelectRoleMsg_1_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginControl_40" + msg.code));
                return;
            }
            NetSocket.crypto = msg.cryptoInfo;
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.roles = msg.role;
            mode.DataUpdate(mode.UPDATE_ROLE_LIST);
            if (msg.role.Count > 0)
            {
                EnterWorld(msg.role[0]);
            }
            else
            {
                Singleton<RoleCreateView>.Instance.OpenView(true, null);
            }
        }

        /// <summary>Asks for a new role; once made it enters the world.</summary>
        public void CreateRole(string name, byte sex, byte job)
        {
            newRole = new PRole { name = name, sex = sex, job = job, level = 1 };
            MemoryStream msdata = new MemoryStream();
            Module_1.write_1_3(msdata, name, sex, job);
            AppNet.gameNet.send(msdata, 1, 3);
        }

        private void Fun_1_3(INetData data)
        {
            LoginCreateRoleMsg_1_3 msg = new LoginCreateRoleMsg_1_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0 || newRole == null)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginControl_50" + msg.code));
                return;
            }
            newRole.id = msg.id;
            Singleton<LoginMode>.Instance.roles.Add(newRole);
            EnterWorld(newRole);
        }

        /// <summary>The player becomes the role (MeVo) and asks to enter the world with it.</summary>
        public void EnterWorld(PRole role)
        {
            MeVo.instance.Id = role.id;
            MeVo.instance.Name = role.name;
            MeVo.instance.sex = role.sex;
            MeVo.instance.job = role.job;
            MeVo.instance.Level = role.level;
            MemoryStream msdata = new MemoryStream();
            Module_1.write_1_6(msdata, role.id);
            AppNet.gameNet.send(msdata, 1, 6);
        }

        private void Fun_1_6(INetData data)
        {
            LoginClientInfoMsg_1_6 msg = new LoginClientInfoMsg_1_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginControl_60" + msg.code));
            }
        }

        /// <summary>Refused: 1 the code expired, 2 the client's version does not match, 3 the money is below 0.</summary>
        private void Fun_1_4(INetData data)
        {
            LoginRejectMsg_1_4 msg = new LoginRejectMsg_1_4();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("LoginControl_70" + msg.code));
        }

        /// <summary>The game stops at the time given.</summary>
        private void Fun_1_5(INetData data)
        {
            LoginStopMsg_1_5 msg = new LoginStopMsg_1_5();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("LoginControl_1200", TimeUtil.GetTimeYyyymmddHhmm(msg.time)));
        }

        /// <summary>The newbie step (SendNewbieStep) is taken; the answer carries nothing.</summary>
        private void Fun_1_7(INetData data)
        {
            new LoginStepMsg_1_7().read(data.GetMemoryStream());
        }

        /// <summary>The server turns the player away: 0 and 2 it is full, 1 the address is not allowed, 3 and 4 too many are online.</summary>
        private void Fun_1_8(INetData data)
        {
            LoginCmAlarmMsg_1_8 msg = new LoginCmAlarmMsg_1_8();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("LoginControl_80" + msg.code));
        }

        /// <summary>Whether the player has to wait in the login queue.</summary>
        private void Fun_1_9(INetData data)
        {
            LoginKeyIndexMsg_1_9 msg = new LoginKeyIndexMsg_1_9();
            msg.read(data.GetMemoryStream());
            if (msg.needQueue)
            {
                MessageManager.Show(LanguageManager.GetWord("LoginControl_900"));
            }
        }

        /// <summary>The place in the login queue: how many wait before the player, and for how long.</summary>
        private void Fun_1_20(INetData data)
        {
            LoginQueueLenMsg_1_20 msg = new LoginQueueLenMsg_1_20();
            msg.read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("LoginControl_1000", msg.n, msg.time));
        }

        /// <summary>The wait in the login queue is over.</summary>
        private void Fun_1_21(INetData data)
        {
            new LoginQueueOkMsg_1_21().read(data.GetMemoryStream());
            MessageManager.Show(LanguageManager.GetWord("LoginControl_1100"));
        }

        /// <summary>The server's configuration: the client switches, the displays and the functions it closes.</summary>
        private void Fun_1_30(INetData data)
        {
            LoginConfigMsg_1_30 msg = new LoginConfigMsg_1_30();
            msg.read(data.GetMemoryStream());
            GameConfig.setKeyStringDic(msg.item);
            GameConfig.SetDisplayClose(msg.displayClose);
            GameConfig.SetCloseFunctions(msg.closeFunctions);
        }

        /// <summary>The first map entered after sign-in: the login screens go, the world's data is asked for.</summary>
        private void Fun_4_1(INetData data)
        {
            if (inWorld)
            {
                return;
            }
            inWorld = true;
            Singleton<LoginView>.Instance.CloseView();
            Singleton<RoleCreateView>.Instance.CloseView();
            AppFacde.instance.InitAfterIntoScene();
        }

        private IEnumerator Heart(ISocket socket)
        {
            while (socket == AppNet.gameNet && socket.connected)
            {
                heartSentAt = Time.realtimeSinceStartup;
                MemoryStream msdata = new MemoryStream();
                Module_1.write_1_0(msdata);
                socket.send(msdata, 1, 0);
                yield return new WaitForSeconds(HeartInterval);
            }
        }

        private void Fun_1_0(INetData data)
        {
            LoginHeartMsg_1_0 msg = new LoginHeartMsg_1_0();
            msg.read(data.GetMemoryStream());
            lastDelay = Time.realtimeSinceStartup - heartSentAt;
            ServerTime.Instance.Timestamp = (int)msg.serverTime;
        }

        /// <summary>Seconds between the last heartbeat and its answer.</summary>
        public float getLastDelayTime()
        {
            return lastDelay;
        }

        public void SendNewbieStep(ushort step)
        {
            if (AppNet.gameNet == null || !AppNet.gameNet.connected)
            {
                return;
            }
            MemoryStream msdata = new MemoryStream();
            Module_1.write_1_7(msdata, step);
            AppNet.gameNet.send(msdata, 1, 7);
        }

        /// <summary>A request signed with the server's key (LoginMode.commonAuthKey).</summary>
        public static IEnumerator RequestCommonAuth(string url, RequestCommonAuthCallback callback)
        {
            List<string> keys = new List<string> { "key" };
            List<string> vals = new List<string> { Singleton<LoginMode>.Instance.commonAuthKey };
            return HttpRequestPost(url, keys, vals, callback, 20f);
        }

        /// <summary>Posts the fields; the callback gets the answer, or an empty string on error or after timeout seconds.</summary>
        public static IEnumerator HttpRequestPost(string url, List<string> keys, List<string> vals, RequestCommonAuthCallback callback, float timeout = 20f)
        {
            List<string> fields = new List<string>();
            for (int i = 0; i < keys.Count; i++)
            {
                fields.Add(WWW.EscapeURL(keys[i]) + "=" + WWW.EscapeURL(vals[i]));
            }
            WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields.ToArray())));
            float end = Time.realtimeSinceStartup + timeout;
            while (!www.isDone && Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
            callback(www.isDone && string.IsNullOrEmpty(www.error) ? www.text : string.Empty);
        }
    }
}
