/*
 * Keeps the client-side state of several reward activities and sends their requests: daily login,
 * online, level and fight-point gifts, invite codes, Facebook invites, rebates and notices. Each
 * Apply/Get/Send method writes a request into a new MemoryStream through a Module_29 or Module_89
 * writer and sends it under a module and command number. Those command numbers match the suffixes
 * of the message types that the Update methods take. The Update methods store what the server
 * sent, recompute the red-dot flags (the Tips properties) and pass one of the byte codes below to
 * DataUpdate. Several tip checks compare how many entries are claimed against gift lists from
 * BaseDataMgr and the player's level or fight point from MeVo, so they need the matching info
 * reply first. The Facebook invite flow keeps invited ids in LocalVarManager strings, keyed by
 * month and joined with "#@$".
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.data;
using com.game.vo;
using System.IO;
using com.game.consts;
using com.game.manager;
using com.game.module.SystemData;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.test;
using static com.game.AppNet;
namespace Com.Game.Module.Activity
{
    public class ActivityMode : BaseMode<ActivityMode>
    {
        /// <summary>
        /// Byte codes passed to DataUpdate to say which piece of activity state changed; the APPLY_
        /// names further down are aliases of these same values.
        /// </summary>
        public const byte UPDATE_AWARD_INFO = 1;
        public const byte UPDATE_GET_AWARD = 2;
        public const byte ONLINE_GIFT_INFO = 3;
        public const byte ONLINE_GIFT_AWAR = 4;
        public const byte LEVEL_GIFT_INFO = 5;

        public const byte LEVEL_GIFT_AWAR = 6;
        public const byte GONGGAO_INFO = 7;
        public const byte ZHANLI_GIFT_INFO = 8;
        public const byte ZHANLI_GIFT_AWAR = 9;
        public const byte BIND_AWARDS = 11;
        public const byte UPDATE_FACEBOOK_INVITE = 12;  //玩家邀请信息
        public const byte UPDATE_FACEBOOK_INVITE_AWARD = 13;  //领取邀请奖励（ID）
        public const byte UPDATE_INVITATIONCODE = 14;  //玩家邀请（ID）
        public const byte UPDATE_CODETARGETS = 15;  //玩家邀请（ID）
        public const byte UPDATE_SDK_BIND_REWARD_STATE = 16;
        public const byte UPDATE_HPFL = 17;  //好评返利
        public const byte UPDATE_LOGIN_REWARD_ID = 18; //7天登陆大奖
        public const byte UPDATE_GIFT_RETURN = 19; //消费赠礼
        public const byte UPDATE_RETURN_LANDING = 20; //返利落地 防止叠加
        public const byte UPDATE_GIFT_RETURN_LANDING = 21; //返利落地领取奖励

        public const byte UPDATE_LOGIN_LIMIT_TIME = 100;
        public const byte UPDATE_LOGIN_LIMIT_TIME2 = 200;
        // The names ActivityView switches on, for the codes above.
        public const byte APPLY_LOGIN_LIMIT_SUCEAATE = UPDATE_LOGIN_LIMIT_TIME, APPLY_LOGIN_LIMIT_REWARW = UPDATE_LOGIN_LIMIT_TIME2,
            APPLY_LOGIN_SUCCESS = UPDATE_AWARD_INFO, APPLY_LOGIN_REWARD_SUCCESS = UPDATE_GET_AWARD,
            GET_ONLINE_GIFT_LIST = ONLINE_GIFT_INFO, APPLY_ONLINE_GIFT_ADD_TIME_SUCCESS = ONLINE_GIFT_AWAR,
            APPLY_LEVEL_SUCCESS = LEVEL_GIFT_INFO, APPLY_LEVEL_REWARD_SUCCESS = LEVEL_GIFT_AWAR,
            APPLY_ZHANLI_SUCCESS = ZHANLI_GIFT_INFO, APPLY_ZHANLI_REWARD_SUCCESS = ZHANLI_GIFT_AWAR,
            APPLY_BINDACT_SUCCESS = BIND_AWARDS, APPLY_FBINVITE_SUCCESS = UPDATE_FACEBOOK_INVITE,
            APPLY_FBINVITE_REWARD_SUCCESS = UPDATE_FACEBOOK_INVITE_AWARD, APPLY_TAB_HPFL_SUCESS = UPDATE_HPFL,
            GIFT_RETURN_TOG = UPDATE_GIFT_RETURN, APPLY_RETURN_LANDING_SUCCESS = UPDATE_RETURN_LANDING,
            APPLY_RETURN_LANDING_REWARD_SUCCESS = UPDATE_GIFT_RETURN_LANDING;



        /// <summary>
        /// Login day from the 29_0 and 29_1 replies, compared against the claimed count in
        /// UpdateDayInfo.
        /// </summary>
        public byte Day { get; private set; }

        /// <summary>
        /// One entry per claimed login reward: UpdateDayInfo uses its Count as the number already
        /// claimed.
        /// </summary>
        public List<byte> Status { get; private set; }

        public List<PCustomDataType.PCostReturnGift> ListGiftReturn { get; private set; }

        /// <summary>
        /// Static, so the flag is shared by the class rather than held per instance;
        /// UpdateGiftReturn sets it to false on an empty list, and nothing in this class sets it
        /// back to true.
        /// </summary>
        public static bool IsShowGiftReturnTips = true;

        private float _onlineGiftTime;
        /// <summary>
        /// The setter stores the remaining seconds and turns them into an absolute end time on the
        /// realtimeSinceStartup clock. The getter works the remaining time out again from that end,
        /// so the countdown runs without further server updates and reads 0 once it has passed.
        /// Example: set to 300 at realtime 1000 gives OnlineEndTime 1300; a read at 1100 returns
        /// 200, and a read at 1400 returns 0.
        /// </summary>
        public float OnlineGiftTime
        {
            set
            {
                _onlineGiftTime = value;
                OnlineEndTime = _onlineGiftTime + Time.realtimeSinceStartup;
            }
            get
            {
                if (OnlineEndTime < Time.realtimeSinceStartup)
                {
                    return 0;
                }
                _onlineGiftTime = OnlineEndTime - Time.realtimeSinceStartup;
                return _onlineGiftTime;
            }
        }
        /// <summary>
        /// Public and writable, so assigning it directly moves the countdown that OnlineGiftTime
        /// reports.
        /// </summary>
        public float OnlineEndTime;

        /// <summary>
        /// -1 means not loaded yet; the count of gift list 1000004 is cached on the first call and
        /// not refreshed afterwards.
        /// </summary>
        private int _OnLineGiftNum = -1;
        public int GetOnLineGiftNum()
        {
            if (_OnLineGiftNum == -1)
            {
                var gift = BaseDataMgr.instance.GetGiftListByID(1000004);
                _OnLineGiftNum = gift.Count;
            }

            return _OnLineGiftNum;
        }
        public List<byte> OnlineGiftList { get; private set; }

        public byte OnlineGiftType { get; private set; }

        public bool isTestMode = false;

        public bool isTestModeSee = false;
        public bool isWeiXinSee = false;
        public byte hpflState = 2;
        public string hpflUrl = string.Empty;
        public List<PKeyValue> list_hpflReward;

        public Dictionary<uint, PLoginActivity> loginActivityList;
        public PLoginActivityState loginLimitTimeReward;

        public List<byte> LevelGiftList { get; private set; }

        public byte LevelGiftType { get; private set; }

        public List<uint> ZhanliGiftList { get; private set; }

        public uint ZhanliGiftType { get; private set; }
        public uint LoginDay { get; private set; }
        public uint LoginRewardId { get; private set; }
        public bool ZhanliTips { set; get; }

        public bool LoginTips { set; get; }

        public bool LevelTips { set; get; }

        public bool ReturnTips { set; get; } //返利

        public bool ZhanRewardIsEnd { set; get; }

        public bool LoginRewardIsEnd { set; get; }

        public bool LevelRewardIsEnd { set; get; }

        public PCustomDataType.PWeixinGift WeixinGift { set; get; }

        /// <summary>
        /// Evaluated when the instance is constructed, so BaseDataMgr must already hold its gift
        /// data at that point; UpdateDayInfo uses it as the total number of login rewards.
        /// </summary>
        public readonly int LoginDays = BaseDataMgr.instance.GetGiftListByID(1000001).Count;

        public ushort InviteNum = 0;
        public List<PFbInviteGoods> FbInviteRewards = null;
        public int FbInviteCurPage = 1;   //可邀请当前页码
        public List<InviteFriend> InvitableFbfriends = null;
        public string TempInviteUsers = string.Empty;
        /// <summary>
        /// Ten friends per page, rounded up: 25 friends gives CeilToInt(2.5) = 3 pages, and a null
        /// list gives 0.
        /// </summary>
        public int FbInviteTotalPage
        {
            get
            {
                if (InvitableFbfriends == null)
                {
                    return 0;
                }

                return Mathf.CeilToInt(InvitableFbfriends.Count / 10.0f);
            }
        }

        /// <summary>
        /// Returns every friend from the start up to the end of the current page, not just that
        /// page, so raising FbInviteCurPage grows the list. Example: page 2 with 25 friends gives
        /// GetRange(0, min(20, 25)), the first 20. InvitableFbfriends has to be filled by
        /// FacebookInviteFriends first.
        /// </summary>
        public List<InviteFriend> GetInviteFriends
        {
            get
            {
                return InvitableFbfriends.GetRange(0, Math.Min(FbInviteCurPage * 10, InvitableFbfriends.Count));
            }
        }

        public List<PCustomDataType.PInviteCodeTarget> CodeTargets { get; private set; }

        /// <summary>
        /// Set by casting the server's byte in UpdateSDKBindRewardState.
        /// </summary>
        public BindAcountAwardType BindAccountRewardState = BindAcountAwardType.None;
      

        /// <summary>
        /// 充值返利落地活动
        /// </summary>
        public List<PReturnLandingActivity> ReturnLandingList;
        public int ReturnLandingGiftDay;
        public int ReturnLandingGiftType;
        
        /// <summary>
        /// True when login activity id should show a red dot. For type 2 that is when restTime is
        /// below Unity's Time.time; for any other type it is when some status entry has state 1. An
        /// unknown id or a null entry gives false. loginActivityList must be assigned before this
        /// is called.
        /// </summary>
        public bool CheckActTips(uint id)
        {
            if (loginActivityList.ContainsKey(id))
            {
                var plogin = loginActivityList[id];//前面已经做过ContainsKey的判断了
                if (plogin == null)
                {
                    return false;
                }

                if (plogin.type == 2)
                {
                    if (plogin.restTime < Time.time)
                        return true;
                }
                else
                {
                    foreach (var v in loginActivityList[id].status)
                    {
                        if (v.state == 1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
         
        /// <summary>
        /// Both bounds are exclusive: the activity counts as running only strictly after startTime
        /// and strictly before endTime, measured on the ServerTime timestamp.
        /// </summary>
        public bool CheckLoginActInTimeSpan(uint id)
        {
            if (loginActivityList.ContainsKey(id))
            {
                var server = ServerTime.Instance.Timestamp;
                if (loginActivityList[id].startTime < server  &&  loginActivityList[id].endTime > server)
                {
                    return true;
                }
            }
            return false;
        }

        public void ApplyReturnLandingInfo() {
            // Same request shape as every sender below: a fresh stream, filled by the writer for
            // the command, sent under module 29 with that command number.
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_59(stream);
            gameNet.send(stream, 29, 59);
        }

        public void ApplyLoginLimitTimeInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_43(stream);
            gameNet.send(stream, 29, 43);
           //请求
        }

        public void ApplyDayInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_0(stream);
            gameNet.send(stream, 29, 0);
        }

        public void ApplyQQInviteInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_39(stream);
            gameNet.send(stream, 29, 39);
        }

        public void ApplyAward(byte day)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_1(stream, day);
            gameNet.send(stream, 29, 1);
        }

        public void GetLoginReward()
        {
            // No writer call here, so command 55 goes out with an empty body.
            MemoryStream stream = new MemoryStream();
            gameNet.send(stream, 29, 55);
        }

        public void ApplyOnlineGiftInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_5(stream);
            gameNet.send(stream, 29, 5);
        }

        public void ApplyGetOnlineGift(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_6(stream, type);
            gameNet.send(stream, 29, 6);
        }

        public void QueryTestMode()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_20(stream);
            gameNet.send(stream, 29, 20);
        }

        public void ApplyLevelGiftInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_7(stream);
            gameNet.send(stream, 29, 7);
        }

        public void ApplyGetLevelGift(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_8(stream, type);
            gameNet.send(stream, 29, 8);
        }

        public void ApplyZhanliGiftInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_41(stream);
            gameNet.send(stream, 29, 41);
        }

        public void ApplyGetZhanliGift(uint type)
        {
            var stream = new MemoryStream();
            Module_29.write_29_42(stream, type);
            gameNet.send(stream, 29, 42);
        }

        /// <summary>
        /// 登陆限时领取
        /// </summary>
        /// <param name="id"></param>
        /// <param name="day"></param>
        public void ApplyGetLoginLimitTimeGift(uint id, byte day)
        {
            var stream = new MemoryStream();
            Module_29.write_29_44(stream, id, day);
            gameNet.send(stream, 29, 44);
        }

        /// <summary>
        /// 绑定sdk账号奖励
        /// </summary>
        public void ApplySDKBindAcountAward(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_46(stream, id);
            gameNet.send(stream, 29, 46);
        }

        public void GetInviteCodeReward(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_89.write_89_3(stream, id);
            gameNet.send(stream, 89, 3);
        }

        public void SetInviteCode(string inviteCode)
        {
            MemoryStream stream = new MemoryStream();
            Module_89.write_89_4(stream, inviteCode);
            gameNet.send(stream, 89, 4);
        }

        public void GetGiftReturn(uint id, byte pos)
        {
            var stream = new MemoryStream();
            Module_29.write_29_57(stream, id, pos);
            gameNet.send(stream, 29, 57);
        }

        /// <summary>
        /// 领取充值返利落地礼包奖励
        /// </summary>
        public void ApplyGetReturnLandingGift(uint id, byte day, byte type)
        {
            var stream = new MemoryStream();
            Module_29.write_29_60(stream, id, day, type);
            gameNet.send(stream, 29, 60);
        }

        #region 接受消息 用于刷新打开界面和最上层红点

        public void UpdateDayInfo(GiftLoginGiftStatusMsg_29_0 msg)
        {
            // LoginTips is on when fewer rewards are claimed than days reached (Day 5 with 3
            // entries in Status shows a tip). LoginRewardIsEnd turns on once the claimed count
            // equals LoginDays.
            Day = msg.day;
            Status = msg.status;

            LoginTips = (Status.Count < Day);
            LoginRewardIsEnd = (Status.Count == LoginDays);

            DataUpdate(UPDATE_AWARD_INFO);
        }

        /// <summary>
        /// 充值返利落地
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateReturnLangingInfo(GiftReturnLandingActivityMsg_29_59 msg)
        {
            // Replaces the whole list; later 29_61 updates edit the entries of this list in place.
            ReturnLandingList = msg.list;
            DataUpdate(UPDATE_RETURN_LANDING);
        }

        public void UpdateReturnLangingUpdate(GiftReturnLandingActivityUpdateMsg_29_61 msg) {

            // Each update entry is matched by day against the entries of the first activity in
            // ReturnLandingList only, and both statuses are copied. This needs a prior 29_59 reply
            // with at least one activity. Only ReturnTips is refreshed afterwards; no DataUpdate
            // code is raised.
            foreach (var item in msg.list) {
                foreach (var o in ReturnLandingList[0].list) {
                    if (o.day == item.day) {
                        o.landStatus = item.landStatus;
                        o.payStatus = item.payStatus;
                        break;
                    }
                }
            }
            CheckReturnLandingGiftTips();
        }

        public void UpdateGetZhanliGift(GiftGetReturnLandingActivityRewardMsg_29_60 msg) {

            // Handles the 29_60 reward reply for the rebate landing gift: it stores the claimed
            // day and type for views to read after the update code.
            ReturnLandingGiftDay = msg.day;
            ReturnLandingGiftType = msg.type;
            DataUpdate(UPDATE_GIFT_RETURN_LANDING);
        }

        public void UpdateAward(GiftGetLoginGiftMsg_29_1 msg)
        {
            // Only Day changes here; Status and LoginTips are left as they were.
            Day = msg.day;
            DataUpdate(UPDATE_GET_AWARD);
        }

        public void UpdateOnlineGift(GiftOnlineGiftMsg_29_5 msg)
        {
            // Assigning OnlineGiftTime restarts the countdown from remainTime, and the tip is
            // recomputed before DataUpdate so listeners see the new flag.
            OnlineGiftTime = msg.remainTime;
            OnlineGiftList = msg.list;
            OnlineGiftType = msg.type;
            CheckOnlineGiftTips();
            DataUpdate(ONLINE_GIFT_INFO);
        }

        public void UpdateGetOnlineGift(GiftGetOnlineGiftMsg_29_6 msg)
        {
            // Appends the claimed slot to the list from the last 29_5 reply, so that reply must
            // have arrived first.
            OnlineGiftList.Add(msg.type);
            CheckOnlineGiftTips();
            DataUpdate(ONLINE_GIFT_AWAR);
        }

        public void UpdateLevelGiftInfo(GiftLevelGiftMsg_29_7 msg)
        {
            LevelGiftList = msg.typeList;
            checkLevelTips();
            DataUpdate(LEVEL_GIFT_INFO);
        }

        public void UpdateZhanliGiftInfo(GiftFightpointGiftMsg_29_41 msg)
        {
            ZhanliGiftList = msg.list;
            checkZhanliTips();
            DataUpdate(ZHANLI_GIFT_INFO);
        }

        public void checkLevelTips()
        {
            // A level gift counts as reached when its type is at or below the player's level.
            // Example: entries at 10, 20 and 30, level 25 and one claimed gives 2 reached > 1
            // claimed, so a tip shows. Needs LevelGiftList from UpdateLevelGiftInfo.
            var reachedCount = 0;
            var levelGift = BaseDataMgr.instance.GetGiftListByID(1000003);
            foreach (var gift in levelGift)
            {
                if (gift.type <= MeVo.instance.Level)
                {
                    reachedCount++;
                }
            }

            LevelTips = reachedCount > LevelGiftList.Count;
            // The end flag turns on when the claimed count equals the number of gift entries.
            LevelRewardIsEnd = levelGift.Count == LevelGiftList.Count;
        }

        public void checkZhanliTips()
        {
            // Without a fight-point list the previous flags are kept unchanged.
            if (ZhanliGiftList == null)
            {
                return;
            }

            int reachedCount = 0;
            var zhanliGift = BaseDataMgr.instance.GetGiftListByID(1000005);
            foreach (var gift in zhanliGift)
            {
                // type is widened through long to ulong so that it compares with FightPoint as an
                // unsigned value.
                if ((ulong)(long)gift.type <= MeVo.instance.FightPoint)
                {
                    reachedCount++;
                }
            }

            ZhanliTips = reachedCount > ZhanliGiftList.Count;
            ZhanRewardIsEnd = zhanliGift.Count == ZhanliGiftList.Count;
        }

        public void UpdateGetLevelGift(GiftGetLevelGiftMsg_29_8 msg)
        {
            LevelGiftType = msg.type;
            if (LevelGiftList != null)
            {
                // Adds the claimed type only if it is absent, so repeated replies cannot inflate
                // the claimed count that checkLevelTips relies on; the tips are not recomputed
                // here.
                if (LevelGiftList.IndexOf(LevelGiftType) == -1)
                {
                    LevelGiftList.Add(LevelGiftType);
                }
            }
            DataUpdate(LEVEL_GIFT_AWAR);
        }

        public void UpdateGetZhanliGift(GiftGetFightpointGiftMsg_29_42 msg)
        {
            ZhanliGiftType = msg.type;
            if (ZhanliGiftList != null)
            {
                // Same duplicate guard as for level gifts; ZhanliTips is not recomputed here.
                if (ZhanliGiftList.IndexOf(ZhanliGiftType) == -1)
                {
                    ZhanliGiftList.Add(ZhanliGiftType);
                }
            }
            DataUpdate(ZHANLI_GIFT_AWAR);
        }

        public void UpdateWeixin(GiftWeixinGiftMsg_29_17 msg)
        {
            WeixinGift = msg.info;
        }


        public void UpdateInviteCodeGetReward(uint targetId)
        {
            // The claim reply marks the matching target with state 2 and raises
            // UPDATE_INVITATIONCODE. An unknown targetId changes nothing and raises no update.
            var target = CodeTargets.Find((o) => { return o.targetId == targetId; });
            if (target != null)
            {
                target.state = 2;
                DataUpdate(UPDATE_INVITATIONCODE);
            }
        }

        public void UpdateInviteCodeTarget(List<PCustomDataType.PInviteCodeTarget> targets)
        {
            CodeTargets = targets;
            DataUpdate(UPDATE_CODETARGETS);
        }

        public InviteCodeInfoMsg_89_1 ICode { get; private set; }

        public void UpdateInvitationCode(InviteCodeInfoMsg_89_1 msg)
        {
            ICode = msg;
            DataUpdate(UPDATE_INVITATIONCODE);
        }

        #endregion

        #region 公告

        public bool ShowGongGaoTips { set; get; }

        public bool isGongGao = false;

        public GiftActivityNoticeMsg_29_40 gongGaoMsg = null;

        public void ApplyGetGongGao(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_40(stream, type);
            gameNet.send(stream, 29, 40);
        }


        public PCustomDataType.PActivityNotice GetGongGaoInfo(ushort type)
        {
            if (gongGaoMsg != null)
            {
                // Linear search on the order field; returns null when no notice message is stored
                // or no order matches.
                for (int i = 0; i < gongGaoMsg.info.Count; i++)
                {
                    if (type == gongGaoMsg.info[i].order)
                    {
                        return gongGaoMsg.info[i];
                    }
                }
            }
            return null;
        }

        public GiftActivityNoticeMsg_29_40 activityNoticeMode = null;
        /// <summary>
        /// Cursor into activityNoticeMode.info, advanced by each GetActivityNotice call and not
        /// reset in this class.
        /// </summary>
        private int activityNum = 0;

        /// <summary>
        /// Hands out one notice per call and moves the cursor even past the end. With two notices:
        /// the first call returns info[0] and sets the tip on, the second returns info[1] and sets
        /// it off, and the third returns null. ShowGongGaoTips stays true only while notices remain
        /// to be handed out.
        /// </summary>
        public PCustomDataType.PActivityNotice GetActivityNotice()
        {
            PCustomDataType.PActivityNotice activity = null;
            if (activityNoticeMode != null)
            {
                if (activityNum < activityNoticeMode.info.Count)
                {
                    activity = activityNoticeMode.info[activityNum];
                }
                else
                {
                    activity = null;
                }
                activityNum++;
            }
            if (activityNoticeMode != null && activityNum < activityNoticeMode.info.Count)
            {
                ShowGongGaoTips = true;
            }
            else
            {
                ShowGongGaoTips = false;
            }
            return activity;
        }
        #endregion

        #region FbInvite

        public void ApplyFbInviteInfo()
        {
            // Sends nothing unless one of the two GameConst region checks holds.
            if ( !GameConst.IsIdPlayTw() && !GameConst.IsBeimeiEn()) return;
            
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_49(stream);
            gameNet.send(stream, 29, 49);
        }

        public void GetFbInviteReward(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_50(stream, id);
            gameNet.send(stream, 29, 50);
        }

        /// <summary>
        /// 已邀请玩家
        /// </summary>
        /// <param name="fbUsers"></param>
        public void SendInviteUsers(List<string> fbUsers)
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_48(stream, fbUsers);
            gameNet.send(stream, 29, 48);
        }

        public void SendhpflInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_52(stream);
            gameNet.send(stream, 29, 52);
        }

        public void SendGethpflReward()
        {
            MemoryStream stream = new MemoryStream();
            Module_29.write_29_53(stream);
            gameNet.send(stream, 29, 53);
        }

        public void CheckAndSendInviteUsers()
        {
            // The key uses only the month number, so the same month in different years reads the
            // same stored list.
            var now = TimeUtil.GetServerDateTime();
            var users = LocalVarManager.GetString("facebook_invite_user_list_" + now.Month, string.Empty);
            var user_split = new string[] { "#@$" };
            // RemoveEmptyEntries makes an empty stored string give zero ids, so nothing is sent
            // then.
            var userIds = users.Split(user_split, StringSplitOptions.RemoveEmptyEntries);
            if (userIds.Length > 0)
            {
                var friends = new List<string>(userIds);
                SendInviteUsers(friends);
                
                Debug.LogWarning("CheckAndSendInviteUsers:" + users);
            }
        }

        /// <summary>
        /// 服务器返回已邀请的用户，删除掉本地的
        /// </summary>
        /// <param name="remove_users"></param>
        public void RemoveInviteUsers(List<string> remove_users)
        {
            var now = TimeUtil.GetServerDateTime();
            var users = LocalVarManager.GetString("facebook_invite_user_list_" + now.Month, string.Empty);
            var user_split = new string[] { "#@$" };
            // Drops each id the server reports; List.Remove takes out only the first occurrence,
            // and ids that are not stored are ignored.
            var userIds = users.Split(user_split, StringSplitOptions.RemoveEmptyEntries);
            string joinedUsers = string.Empty;
            if (userIds.Length > 0)
            {
                var friends = new List<string>(userIds);
                for (int i = 0; i < remove_users.Count; i++)
                {
                    friends.Remove(remove_users[i]);
                }
                if (friends.Count > 0)
                {
                    // When nothing remains, joinedUsers stays empty and the stored list is
                    // cleared.
                    joinedUsers = string.Join("#@$", friends.ToArray());
                }
            }
            Debug.LogWarning("RemoveInviteUsers:" + users + "," + joinedUsers);
            LocalVarManager.SetString("facebook_invite_user_list_" + now.Month, joinedUsers);
        }

        /// <summary>
        /// 服务器返回超过十人数据，清除邀请发送列表
        /// </summary>
        public void ClearInviteUsers()
        {
            var now = TimeUtil.GetServerDateTime();
            LocalVarManager.SetString("facebook_invite_user_list_" + now.Month, string.Empty);
        }

        /// <summary>
        /// 发送邀请
        /// </summary>
        public void AddInviteUsers()
        {
            // Merges TempInviteUsers into two monthly lists. The pending list is sent to the
            // server and trimmed by RemoveInviteUsers or ClearInviteUsers. The has-invited list is
            // used by FacebookInviteFriends to filter out friends already invited. The Contains
            // checks keep both lists free of duplicates.
            var now = TimeUtil.GetServerDateTime();
            var users = LocalVarManager.GetString("facebook_invite_user_list_" + now.Month, string.Empty);
            var has_users = LocalVarManager.GetString("facebook_has_invite_user_list_" + now.Month, string.Empty);

            var user_split = new string[] { "#@$" };            
            var tempInviteUsers = ActivityMode.Instance.TempInviteUsers.Split(user_split, StringSplitOptions.RemoveEmptyEntries);
            var userIds = users.Split(user_split, StringSplitOptions.RemoveEmptyEntries);
            var has_list = has_users.Split(user_split, StringSplitOptions.RemoveEmptyEntries);

            var friends = new List<string>(userIds);
            var haslist = new List<string>(has_list);
            for (int i = 0; i < tempInviteUsers.Length; i++)
            {
                if (!friends.Contains(tempInviteUsers[i]))
                    friends.Add(tempInviteUsers[i]);
                if (!haslist.Contains(tempInviteUsers[i]))
                    haslist.Add(tempInviteUsers[i]);

                //删除列表里已经邀请的玩家
                for (int j = 0; j < InvitableFbfriends.Count; j++)
                {
                    // Matches on name, not userid, and removes only the first friend whose name
                    // matches each invited entry.
                    if (InvitableFbfriends[j].name == tempInviteUsers[i])
                    {
                        InvitableFbfriends.RemoveAt(j);
                        break;
                    }
                }
            }

            var joinedUsers = string.Join("#@$", friends.ToArray());
            LocalVarManager.SetString("facebook_invite_user_list_" + now.Month, joinedUsers);
            Debug.LogWarning("AddInviteUsers:" + users + "," + joinedUsers);

            var hasliststr = string.Join("#@$", haslist.ToArray());
            LocalVarManager.SetString("facebook_has_invite_user_list_" + now.Month, hasliststr);

            // Sends the whole pending list, not only the users just added, and then closes the
            // friend list view.
            SendInviteUsers(friends);

            FbFriendListView.Instance.CloseView();            
        }

        public void FacebookInviteFriends()
        {
            // Reads the invitable-friend JSON from persistentDataPath and keeps the entries whose
            // id is not in this month's has-invited list. If the JSON is not an array,
            // InvitableFbfriends is left as it was and no view or message is shown.
            var friendListJson = File.ReadAllText(Application.persistentDataPath + "/fb_invitable_friend_list.txt");
            var now = TimeUtil.GetServerDateTime();
            var users = LocalVarManager.GetString("facebook_has_invite_user_list_" + now.Month, string.Empty);
            var user_split = new string[] { "#@$" };
            var userIds = users.Split(user_split, StringSplitOptions.RemoveEmptyEntries);
            var friends = new List<string>(userIds);
            var json = LitJson.JsonMapper.ToObject(friendListJson);
            if (json != null && json.IsArray)
            {
                InvitableFbfriends = new List<InviteFriend>();
                for (int i = 0; i < json.Count; i++)
                {
                    var id = json[i]["id"].ToString();
                    if (!friends.Contains(id))
                    {
                        InviteFriend f = new InviteFriend();
                        f.userid = id;
                        f.name = json[i]["name"].ToString();
                        InvitableFbfriends.Add(f);
                    }
                }
                // Opens the friend list when someone is left to invite; otherwise shows message
                // ActivityMode_100.
                if (InvitableFbfriends.Count > 0)
                {
                    FbFriendListView.Instance.OpenView();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("ActivityMode_100"));
                }
            }
        }

        public void UpdateFbInviteInfo(GiftFbInviteGoodsInfoMsg_29_49 msg)
        {
            InviteNum = msg.hasInviteCount;
            FbInviteRewards = msg.inviteGoodsList;
            DataUpdate(UPDATE_FACEBOOK_INVITE);
        }

        public void UpdateGetFbInviteReward(ushort id)
        {
            // Sets state 0 on the first reward with a matching id; an unknown id changes nothing
            // but still raises the update.
            for (int i = 0; i < FbInviteRewards.Count; i++)
            {
                if (FbInviteRewards[i].id == id)
                {
                    FbInviteRewards[i].state = 0;
                    break;
                }
            }
            DataUpdate(UPDATE_FACEBOOK_INVITE_AWARD);
        }
        #endregion

        /// <summary>
        /// sdk绑定奖励状态
        /// </summary>
        /// <param name="state"></param>
        internal void UpdateSDKBindRewardState(byte state)
        {
            BindAccountRewardState = (BindAcountAwardType)state;
            DataUpdate(BIND_AWARDS);
        }

        public void CheckOnlineGiftTips()
        {
            // A tip shows when any slot index below OnlineGiftType has its 1-based number missing
            // from OnlineGiftList, within the length of gift list 1000004. Example: OnlineGiftType
            // 3 and a claimed list {1, 3}: at i = 1, slot 2 is missing, so the tip shows.
            ShowOnlineGiftTips = false;
            var onlineGift = BaseDataMgr.instance.GetGiftListByID(1000004);
            for (int i = 0; i < onlineGift.Count; i++)
            {
                if (i < OnlineGiftType)
                {
                    if (OnlineGiftList.IndexOf((byte)(i + 1)) == -1)
                    {
                        ShowOnlineGiftTips = true;
                        break;
                    }
                }
            }
        }

        public bool CheckReturnLandingGiftTips() {

            // Stops at the first entry in any activity with payStatus or landStatus equal to 1,
            // and sets ReturnTips to match the returned value.
            if (ReturnLandingList != null) {
                foreach (var item in ReturnLandingList) {
                    foreach (var info in item.list) {
                        if (info.payStatus == 1 || info.landStatus == 1) {
                            ReturnTips = true;
                            return true;
                        }
                    }
                }
            }
            ReturnTips = false;
            return false;
        }
        public bool ShowOnlineGiftTips = false;

        internal void UpdateLoginDay(uint day)
        {
            this.LoginDay = day;
        }
        private List<SysLoginGiftVo> datas;
        internal void UpdateLoginRewardId(uint lastRewardId)
        {
            // The table is cached on first use. Picks the entry after lastRewardId in table order,
            // and 0 starts from the first entry. Example with ids 1, 2, 3: last 2 gives 3, while
            // last 3 or an id not in the table leaves id at 0.
            datas = datas ?? BaseDataMgr.instance.GetDataListByType<SysLoginGiftVo>();
            uint id = 0;
            if (lastRewardId == 0)
            {
                id = datas[0].id;
            }
            else
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    var tem = datas[i];
                    if (tem.id == lastRewardId && i != datas.Count - 1)
                    {
                        tem = datas[i + 1];
                        id = tem.id;
                    }

                }
            }
            this.LoginRewardId = id;
            DataUpdate(UPDATE_LOGIN_REWARD_ID);
        }
        internal bool CanGetLoginReward()
        {
            bool canGet = false;
            // The reward is claimable when its table entry exists and its id is at or below
            // LoginDay, so reward ids are compared directly with day counts.
            var vo = BaseDataMgr.instance.GetDataById<SysLoginGiftVo>(this.LoginRewardId);
            if (vo != null)
            {
                canGet = (vo.id <= this.LoginDay);
            }

            return canGet;
        }

        internal void UpdateGiftReturn(List<PCustomDataType.PCostReturnGift> gifts) {

            ListGiftReturn = gifts;
            // gifts must not be null, since Count is read; an empty list turns the shared tip flag
            // off.
            if (gifts.Count == 0) {
                IsShowGiftReturnTips = false;
            }
            DataUpdate(UPDATE_GIFT_RETURN);
        }

        internal void UpdateGiftReturnData(List<PCustomDataType.PCostReturnUpdate> updates) {

            // Partial updates are ignored until a full list has arrived through UpdateGiftReturn.
            if (ListGiftReturn == null) {
                return;
            }

            foreach (var item in updates) {
                // Matches by gift id and then by reward position; an update whose id or pos is not
                // found is skipped.
                var gift = ListGiftReturn.Find(o => item.id == o.id);
                if (gift == null) {
                    continue;
                }
                var goods = gift.list.Find(o => item.pos == o.pos);
                if (goods == null) {
                    continue;
                }
                goods.rewardNum = item.rewardNum;
            }
            DataUpdate(UPDATE_GIFT_RETURN);
        }
    }

    /// <summary>
    /// Id and display name of a friend who can be invited, built from the friend JSON in
    /// FacebookInviteFriends.
    /// </summary>
    public class InviteFriend
    {
        public string userid;
        public string name;
    }
}
