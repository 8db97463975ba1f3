/*
 * Keeps the client-side state of team dungeons and sends their requests on network module 49.
 * Server replies come in through the Update* methods and the TeamInfo setter, which store the data
 * and call DataUpdate with one of the UPDATE_ codes so listening views can refresh. Setting
 * TeamInfo works out the leader flag, reports members who left, and opens the team views at once
 * or defers them through bShowTeamNext until EnterSceneOk runs in a map of type 1. For robot
 * teammates, UpdateRobot names the robots and hands them to PlayerRobotMgr, which calls
 * SetDamageVo for each display; the damage caches built there feed SendDamageList, and death
 * tracking sends a fail message once no robot is alive.
 */
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using com.game.module.fight.arpg;
using System.IO;
using UnityEngine;
using com.game;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.module.Experience;
using com.game.utils;
using com.game.module.test;
using com.game.manager;
using com.u3d.bases.display;
using Com.Game.Module.Guild;
using com.game.data;
using Proto;
using PTeamDungeon = PCustomDataType.PTeamDungeon;
using PTeamListInfo = PCustomDataType.PTeamListInfo;
using PMemberDamage = PCustomDataType.PMemberDamage;
using PMemberGrade = PCustomDataType.PMemberGrade;
using PRelationInfo = PCustomDataType.PRelationInfo;
using PGuildMember = PCustomDataType.PGuildMember;


//*********************************************************************
//                            组队副本界面控制器
//
//
//
//
//
//
//
//**********************************************************************
namespace Com.Game.Module.TeamCopy
{

    public class TeamCopyMode : BaseMode<TeamCopyMode>
    {
        public override bool ShowTips
        {
            // True only when the activity state is 1, open check 62 passes and at least one
            // challenge remains; UpdateActivityState pushes this value to ExperienceMode.
            get { return (_state == 1 && OpenLevelLimitManager.CheckOpenState(62) && remainTime > 0); }
        }

        /// <summary>
        /// Uses the same state test as ShowTips, but without the open check or the remaining-count
        /// check.
        /// </summary>
        public bool IsDoubleTime
        {
            get { return _state == 1; }
        }

        /// <summary>
        /// Event codes passed to DataUpdate so listeners can tell which part of the data changed;
        /// the values are not contiguous, since UPDATE_CHANGECOPY is 18.
        /// </summary>
        public const int UPDATE_TEAMCOPY_INFO = 1;                           //刷新副本信息
        public const int UPDATE_MATCH_SINGLE = 2;                           //匹配副本成功
        public const int UPDATE_MATCH_CANCEL = 3;                           //匹配取消
        public const int UPDATE_TEAM_INFO = 4;                              //队伍信息
        public const int UPDATE_MEMBER_DAMAGE = 5;                          //队伍中的玩家输出信息
        public const int UPDATE_QUIT_TEAM = 6;                              //退出队伍
        public const int UPDATE_MATCH_MULTI = 7;                            //匹配多人副本成功
        public const int UPDATE_CAN_INVITE = 8;                             //可以邀请的玩家
        public const int UPDATE_STATE = 9;                                  //更新活动状态
        public const int UPDATE_ZAN = 10;                                    //首杀点赞
        public const int UPDATE_RECEIVEZAN = 11;                               //查询我是否为首杀者
        public const byte UPDATE_TEAM_LIST = 12;                               //邀请好友

        public const int UPDATE_CHANGECOPY = 18;                               //换副本

        //匹配类型
        public const byte MATCH_TYPE_SINGLE = 1;  //匹配单人
        /// <summary>
        /// UpdateMatchOK treats any match type other than MATCH_TYPE_SINGLE as a multi-player
        /// match.
        /// </summary>
        public const byte MATCH_TYPE_MULTI = 2;  //匹配多人

        /// <summary>
        /// Channel values for TeamInvite; only CHANNEL_WORLD shows its own tip, and friend and
        /// guild share the other one.
        /// </summary>
        public const byte CHANNEL_WORLD = 1;//世界频道
        public const byte CHANNEL_FRIEND = 2;//好友
        public const byte CHANNEL_GUILD = 3;//行会        

        public TeamCopyMode()
        {
          
        }

        /// <summary>
        /// Keyed by the group of each dungeon's SysTeamDungeonVo; each list keeps ascending id
        /// order because it is filled from the sorted dungeonList.
        /// </summary>
        public Dictionary<int, List<PTeamDungeon>> dungeonDic = new Dictionary<int, List<PTeamDungeon>>();//副本信息
        /// <summary>
        /// Stays null until UpdateTeamCopyInfo runs, so GetStarNum, and IsOpen through it, must not
        /// be called before the first dungeon update.
        /// </summary>
        private List<PTeamDungeon> dungeonList;

        /// <summary>
        /// Activity state set by UpdateActivityState; the value 1 is what IsDoubleTime and ShowTips
        /// test.
        /// </summary>
        private byte _state;
        //双倍时间控制--
        public byte maxTime = 6;//最大队伍暗殿挑战次数（由服务器配置）
        /// <summary>
        /// Set by UpdateTeamCopyInfo as max minus used, computed in byte arithmetic.
        /// </summary>
        public byte remainTime = 6;//剩余挑战次数
        public uint zanNum = 0;
        public List<PTeamListInfo> ListTeamList;

        public List<ulong> friendList = new List<ulong>();//可以邀请列表
        public List<ulong> guildMemberList = new List<ulong>();//可以邀请列表

        /// <summary>
        /// Robot name to dead flag; SendDeath needs every value to be true before it reports
        /// failure.
        /// </summary>
        private Dictionary<string, bool> dicRobotDeathState = new Dictionary<string, bool>();

        private List<BaseDisplay> dicRobotDisplay = new List<BaseDisplay>();

        /// <summary>
        /// One CacheDamageVo per robot plus the player's own DamageInfoView entry, filled by
        /// SetDamageVo and read by SendDamageList.
        /// </summary>
        public List<CacheDamageVo> ListDamages = new List<CacheDamageVo>();

        public List<PMemberDamage> damageList = new List<PMemberDamage>();//伤害
        public List<PMemberGrade> teamCopyRateList = new List<PMemberGrade>();//评分List

        /// <summary>
        /// Starts as an empty message, so the TeamInfo getter is not null before the first server
        /// update.
        /// </summary>
        private TeamDungeonTeamInfoMsg_49_5 _teamInfo = new TeamDungeonTeamInfoMsg_49_5();
        public int group = -1;  //组队副本难易

        public bool IsLeader = false;
           
        /// <summary>
        /// Set when team info arrives outside a map of type 1; EnterSceneOk reads it to open the
        /// deferred views.
        /// </summary>
        public bool bShowTeamNext=false;//副本地图加载完毕是否更新组队窗口

        /// <summary>
        /// ServerTime timestamp before which RequestCanInvite sends nothing.
        /// </summary>
        private float inviteCd = 0;
        /// <summary>
        /// Last successful invite time per role id, in Unity Time.time seconds, used for the
        /// 15-second gap in CheckInviteCd.
        /// </summary>
        private Dictionary<ulong, float> inviteCds = new Dictionary<ulong,float>();

        /// <summary>
        /// Damage list reused between SendDamageList calls: built once from ListDamages, then
        /// updated in place by id.
        /// </summary>
        private List<PMemberDamage> list = new List<PMemberDamage>();

        public TeamDungeonTeamInfoMsg_49_5 TeamInfo
        {
            get
            {
                return _teamInfo;
            }
            set
            {
                //判断玩家是否只是离开地图画面
                ShowQuitTipMatching(value);

                _teamInfo = value;
                // Reset first, then set only if some entry has the player's own id and pos 1.
                IsLeader = false;
                for (int i = 0; i < _teamInfo.list.Count; i++)
                {
                    if (_teamInfo.list[i].id == (ulong)MeVo.instance.Id && _teamInfo.list[i].pos == 1)
                    {
                        IsLeader = true;
                    }
                }
                // Notifies after IsLeader is recomputed, so listeners see a matching leader flag.
                DataUpdate(UPDATE_TEAM_INFO);
                CheckShowTeamView();
            }
        }

        private void ShowQuitTipMatching(TeamDungeonTeamInfoMsg_49_5 teamInfo)
        {
            // Compares only within the same team; a different teamId gives no leave tips.
            if (_teamInfo == null || _teamInfo.teamId != teamInfo.teamId)
                return;

            // Shows a tip for each old member missing from the new list, e.g. old [A,B,C] and new
            // [A,C] gives one tip naming B.
            for (int i = 0; i < _teamInfo.list.Count; i++)
            {
                bool stillInTeam = false;
                for (int j = 0; j < teamInfo.list.Count; j++)
                {
                    if (teamInfo.list[j].id == _teamInfo.list[i].id)
                    {
                        stillInTeam = true;
                        break;
                    }
                       
                }
                if (!stillInTeam)
                    MessageManager.Show(_teamInfo.list[i].name + LanguageManager.GetWord("TeamCopyMode_100"));
            }
        }

        private void CheckShowTeamView()
        {
            // Outside maps of type 1 the views are not opened; the flag defers them until
            // EnterSceneOk.
            if (MapParser.Instance.MapVo.type != 1)
            {
                bShowTeamNext = true;
                return;
            }

            ShowTeamView();
        }

        public void EnterSceneOk()
        {
            if (MapParser.Instance.MapVo.type == 1 && bShowTeamNext)
                ShowTeamView();
        }

        private void ShowTeamView()
        {
            // Cleared first, so a deferred request opens the views only once.
            bShowTeamNext = false;
            // A team on map 96203 opens the CrossTeamDuel views instead of the team copy views.
            if ((TeamInfo != null) && (TeamInfo.mapId == 96203))
            {
                if (!Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelView>.Instance.IsOpened)
                    Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelView>.Instance.OpenView();

                if (!Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelStartView>.Instance.IsOpened)
                    vp_Timer.In(0, Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelStartView>.Instance.OpenView);
            }
            else
            {
                if (!Singleton<TeamCopyView>.Instance.IsOpened)
                    Singleton<TeamCopyView>.Instance.OpenView();

                // The match view opens only while teamId is non-zero; QuitTeamOk sets it back to
                // 0.
                if (!Singleton<TeamCopyMatchView>.Instance.IsOpened && TeamInfo.teamId != 0)
                    Singleton<TeamCopyMatchView>.Instance.OpenView();
            }
            // Runs after either branch, so view depths are reset whatever views were opened.
            ViewManager.resetAllDepth();
        }

        /// <summary>
        /// 更新组队副本信息
        /// </summary>
        public void UpdateTeamCopyInfo(List<PTeamDungeon> dungeons, byte max, byte use)
        {
            // Keeps a reference to the server list and sorts it in place by id ascending.
            dungeonList = dungeons;
            dungeonList.Sort(SortTeamCopyInfo);
            dungeonDic.Clear();
            for (int i = 0; i < dungeonList.Count; i++)
            {
                PTeamDungeon data = dungeonList[i];
                // Each dungeon's group comes from its config entry. E.g. ids 3,1,2, where ids 1
                // and 3 are in group 1 and id 2 is in group 2, give {1:[1,3], 2:[2]}.
                SysTeamDungeonVo vo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>((int)data.id);
                if (!dungeonDic.ContainsKey(vo.group))
                {
                    dungeonDic[vo.group] = new List<PTeamDungeon>();
                    
                }
                dungeonDic[vo.group].Add(data);
            }

            maxTime = max;
            // E.g. max 6 and use 2 give remainTime 4.
            remainTime = (byte)(max - use);

            DataUpdate(UPDATE_TEAMCOPY_INFO);
        }

        public void UpdateActivityState(byte state)
        {
            _state = state;
            DataUpdate(UPDATE_STATE);
            // Runs after _state changes, so the activity button event carries the new ShowTips
            // value.
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(62, this.ShowTips));
        }

        /// <summary>
        /// Orders dungeons by id ascending.
        /// </summary>
        public int SortTeamCopyInfo(PTeamDungeon x, PTeamDungeon y)
        {
            if (x.id < y.id)
                return -1;
            else if (x.id > y.id)
                return 1;
            else return 0;
        }

        public bool CheckCanInvite(ulong roleId)
        {
            // A roleId of 0 skips the membership check but still goes through the cooldown.
            if (roleId > 0)
            {
                for (int i = 0; i < TeamInfo.list.Count; i++)
                {
                    if (roleId == TeamInfo.list[i].id)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("TeamCopyMode_200"));
                        return false;
                    }
                }
            }
            

            // A successful cooldown check also records the current time for this role.
            return CheckInviteCd(roleId);
        }

        public bool CheckInviteCd(ulong roleId)
        {
            // A role never invited uses time 0, so its first invite passes only once Time.time is
            // over 15.
            float lastTime = 0;
            if (inviteCds.ContainsKey(roleId))
                lastTime = inviteCds[roleId];

            float delta = Time.time - lastTime;
            // E.g. last invite at 100 and now 108 gives delta 8, so the error shows 7, the
            // truncated 15 minus 8.
            if (delta > 15f)
            {
                if (inviteCds.ContainsKey(roleId))
                    inviteCds[roleId] = Time.time;
                else
                    inviteCds.Add(roleId, Time.time);

                return true;
            }
            MessageManager.ShowError(((int)(15f - delta)) + LanguageManager.GetWord("TeamCopyMode_300"));

            return false;
        }

        public void UpdateCanInviteList(List<ulong> friendIds, List<ulong> guildMemberIds)
        {
            // Replaces both lists by reference; GetCanInviteFriends and GetCanInviteGuildMembers
            // filter against them.
            friendList = friendIds;
            guildMemberList = guildMemberIds;
            DataUpdate(UPDATE_CAN_INVITE);
        }

        public void UpdateMatchOK(byte matchType)
        {
            if(matchType == MATCH_TYPE_SINGLE)
                DataUpdate(UPDATE_MATCH_SINGLE);
            else
                DataUpdate(UPDATE_MATCH_MULTI);
        }

        public void UpdateMatchCancel()
        {
            DataUpdate(UPDATE_MATCH_CANCEL);
        }

        public void UpdateMemberDamage(List<PMemberDamage> damages)
        {
            // Sorts the server list in place with the damage overload: highest damage first.
            damageList = damages;
            damageList.Sort(SortTeamCopyInfo);
            DataUpdate(UPDATE_MEMBER_DAMAGE);
        }

        /// <summary>
        /// Descending by damage, e.g. damages 50 and 200 sort as 200, 50.
        /// </summary>
        public int SortTeamCopyInfo(PMemberDamage x, PMemberDamage y)
        {
            if (x.damage > y.damage)
                return -1;
            else if (x.damage < y.damage)
                return 1;
            else return 0;
        }

        public void QuitTeamOk()
        {
            // Only teamId is cleared; the rest of the team info stays. Clearing bShowTeamNext
            // stops a deferred view from opening.
            if(TeamInfo != null)
                TeamInfo.teamId = 0;
            bShowTeamNext = false;
            DataUpdate(UPDATE_QUIT_TEAM);
        }

        public void ChangeCopy(uint mapId)
        {
            // Changes mapId in place on the current team info before notifying.
            if (TeamInfo != null)
                TeamInfo.mapId = mapId;
            DataUpdate(UPDATE_CHANGECOPY);
        }

        /// <summary>
        /// 检验等级与前置副本
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="tip"></param>
        /// <returns></returns>
        public bool IsOpen(uint mapId, out string tip)
        {
            tip = string.Empty;
            // lvEnough runs first; if the level is too low, preMapFinished is skipped and tip
            // holds the level message.
            return lvEnough(mapId, out tip) && preMapFinished(mapId, out tip);
        }

        /// <summary>
        /// 角色等级小于副本等级
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public bool lvEnough(uint mapId, out string tip)
        {
            // The required level comes from the map config; a level equal to it passes.
            int reqLv = BaseDataMgr.instance.GetMapVo(mapId).lvl;
            if (MeVo.instance.Level >= reqLv)
            {
                tip = string.Empty;
                return true;
            }

            // The tip starts with a red color tag followed by the required level.
            tip = "[ff0000]" + reqLv + LanguageManager.GetWord("TeamCopyMode_500");
            return false;
        }

        /// <summary>
        /// 无前置副本
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public bool preMapFinished(uint mapId, out string tip)
        {
            bool allFinished = true;
            // pre_mapid is a comma-separated list of map ids; empty entries are skipped.
            string pre = BaseDataMgr.instance.GetMapVo(mapId).pre_mapid;
            string[] ids = StringUtils.GetValueListFromString(pre, ',');
            tip = string.Empty;
            if (ids.Length > 0)
            {
                for (uint i = 0; i < (uint)ids.Length; i++)
                {
                    if (string.IsNullOrEmpty(ids[i]))
                        continue;
                    // uint.Parse throws on any entry that is not a number.
                    uint id = uint.Parse(ids[i]);
                    // GetStarNum returns -1 for ids absent from dungeonList, so a missing
                    // prerequisite counts as unfinished. The loop does not stop, so tip names the
                    // last unfinished map, e.g. "101,102" with only 101 starred fails and names
                    // 102.
                    if (GetStarNum(id) <= 0)
                    {
                        tip = LanguageManager.GetWord("TeamCopyMode_800") + "[ff0000]" + BaseDataMgr.instance.GetMapVo(id).name + LanguageManager.GetWord("TeamCopyMode_900");
                        allFinished = false;
                    }
                }
            }
            return allFinished;
        }

        /// <summary>
        /// 获取星级
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public int GetStarNum(uint mapId)
        {
            // Linear search that returns the star count of the first matching id, or -1 when no
            // entry matches.
            for (int i = 0; i < dungeonList.Count; i++)
            {
                if (mapId == dungeonList[i].id)
                {
                    return dungeonList[i].star;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取可邀请的好友
        /// </summary>
        /// <returns></returns>
        public List<PRelationInfo> GetCanInviteFriends()
        {
            List<PRelationInfo> ret = new List<PRelationInfo>();
            // Returns FriendMode's own entries in their list order, kept only if their roleId is
            // in friendList; a null friend list gives an empty result.
            List<PRelationInfo> friends = Singleton<Com.Game.Module.Friend.FriendMode>.Instance.friendsList;
            if (friends == null)
                return ret;
            for (int i = 0; i < friends.Count; i++)
            {
                if(friendList.Contains(friends[i].roleId))
                    ret.Add(friends[i]);
            }
            return ret;
        }

        /// <summary>
        /// 获取可邀请的行会成员
        /// </summary>
        /// <returns></returns>
        public List<PGuildMember> GetCanInviteGuildMembers()
        {
            List<PGuildMember> ret = new List<PGuildMember>();
            // Member info is checked before the list for the player's own guildId is read.
            Singleton<GuildMode>.Instance.CheckMemberInfos();
            List<PGuildMember> guildMembers = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId).list;
            if (guildMembers == null)
                return ret;
            for (int i = 0; i < guildMembers.Count; i++)
            {
                if (guildMemberList.Contains(guildMembers[i].id))
                    ret.Add(guildMembers[i]);
            }
            return ret;
        }

        public bool IsTeamCopyMap()
        {
            // A team copy map is one of type 5 and subtype 2; SendDamageList and SendDeath act
            // only there.
            return (MapParser.Instance.MapVo.type == 5 && MapParser.Instance.MapVo.subtype == 2);
        }

        //发送协议--

        /// <summary>
        /// 获取组队副本
        /// </summary>
        public void GetTeamCopyInfo()
        {
            // Returns before the waiting view opens, so nothing is sent while open check 62 fails.
            if (!OpenLevelLimitManager.CheckOpenState(62))
            {
                return;
            }
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_1(ms);
            AppNet.gameNet.send(ms, 49, 1);
        }

        /// <summary>
        /// 获取组队副本组列表
        /// </summary>
        public void GetTeamCopyList()
        {
            // Sub-message 22 is sent with an empty stream; no Module_49 writer is used.
            MemoryStream ms = new MemoryStream();
            AppNet.gameNet.send(ms, 49, 22);
        }

        /// <summary>
        /// 匹配副本
        /// </summary>
        public void Match(byte type, uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            // type is one of the MATCH_TYPE_ values.
            Module_49.write_49_2(ms, type, mapId);
            AppNet.gameNet.send(ms, 49, 2);

        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatch()
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_3(ms);
            AppNet.gameNet.send(ms, 49, 3);
        }

        /// <summary>
        /// 发起组队
        /// </summary>
        public void CreateTeam(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_4(ms, mapId);
            AppNet.gameNet.send(ms, 49, 4);
        }

        /// <summary>
        /// 发送自己和机器人的输出
        /// </summary>
        public void SendDamageList()
        {

            // Sends only in a team copy map while PlayerRobotMgr is in PVP robot mode.
            if (IsTeamCopyMap() && Singleton<PlayerRobotMgr>.Instance.IsPVPRobot)
            {
                // The first send fixes which ids are in the list; later sends only update the
                // damage of entries found by id in ListDamages.
                if (list.Count == 0)
                {
                    foreach (CacheDamageVo one in ListDamages)
                    {
                        // DamageReal is cast to uint for the message.
                        list.Add(new PMemberDamage()
                        {
                            id = one.Id,
                            name = one.Name,
                            damage = (uint)one.DamageReal
                        });
                    }
                }
                else
                {
                    foreach (PMemberDamage one in list)
                    {
                        CacheDamageVo vo = ListDamages.Find(o => o.Id == one.id);
                        if (vo != null)
                            one.damage = (uint)vo.DamageReal;
                    }
                }
                MemoryStream ms = new MemoryStream();
                Module_49.write_49_21(ms, list);
                AppNet.gameNet.send(ms, 49, 21);
            }
        }

        /// <summary>
        /// 退出队伍
        /// </summary>
        public void QuitTeam()
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_6(ms);
            AppNet.gameNet.send(ms, 49, 6);
        }

        public void TeamInvite(byte channel, ulong roleId)
        {
            // The tip depends on the channel, but the invite is sent in every case.
            if (channel == CHANNEL_WORLD)
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1000"));
            else
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1100"));

            MemoryStream ms = new MemoryStream();
            Module_49.write_49_8(ms, channel, roleId);
            AppNet.gameNet.send(ms, 49, 8);
        }

        public void AgreeInvite(uint teamId, uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_9(ms, teamId, mapId);
            AppNet.gameNet.send(ms, 49, 9);
        }

        /// <summary>
		/// 请离队伍
		/// </summary>
		/// <param name="roleId"></param>
		public void KickOther(ulong roleId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_10(ms, roleId);
            AppNet.gameNet.send(ms, 49, 10);
        }

        public void FirstKillerInfo(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_11(ms, mapId);
            AppNet.gameNet.send(ms, 49, 11);
        }

        /// <summary>
        /// 机器人组队副本挂了
        /// </summary>
        private void robotCopyFail()
        {
            MemoryStream ms = new MemoryStream();
            // The fail message is written with the value 0.
            Module_49.write_49_20(ms, 0);
            AppNet.gameNet.send(ms, 49, 20);
        }

        /// <summary>
        /// 请求可邀请的人
        /// </summary>
        public void RequestCanInvite(uint mapId)
        {
            // Throttles requests: a send at timestamp 1000 blocks further sends until 1060.
            if (ServerTime.Instance.Timestamp < inviteCd)
                return;

            inviteCd = ServerTime.Instance.Timestamp + 60;

            MemoryStream ms = new MemoryStream();
            Module_49.write_49_12(ms, mapId);
            AppNet.gameNet.send(ms, 49, 12);
        }

        public void Request49_15(ulong playerId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_15(ms, playerId);
            AppNet.gameNet.send(ms, 49, 15);
        }

        public void Request49_16()
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_16(ms);
            AppNet.gameNet.send(ms, 49, 16);
        }

        public void Request49_18(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_18(ms, mapId);
            AppNet.gameNet.send(ms, 49, 18);
        }
        internal void UpdateRobot(List<PCustomDataType.PRobot> robots)
        {
            // Clears all robot state, and the player's own DamageInfoView entry, before the new
            // robots are set.
            dicRobotDeathState.Clear();
            dicRobotDisplay.Clear();
            ListDamages.Clear();
            com.game.module.DamageInfo.DamageInfoView.DamageVos[0].Clear();
            for (int i = 0; i < robots.Count; i++)
            {
                var robot = robots[i];
                // userid is replaced by the robot's index: 0, 1 and so on.
                robot.userid = (ulong)i;
                // Robots with an empty name get a random name.
                robot.name = string.IsNullOrEmpty(robot.name) ? Singleton<com.game.module.login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(1) : robot.name;
                // The second robot's name is rerolled until it differs from the first; later
                // robots are not compared.
                if (i == 1)
                {
                    while (robots[1].name == robots[0].name)
                    {
                        robots[1].name = Singleton<com.game.module.login.rolecreate.RoleRandomNameMode>.Instance.getRandomName(1);
                    }
                }
            }
            // PlayerRobotMgr calls SetDamageVo as each robot display becomes available.
            Singleton<PlayerRobotMgr>.Instance.SetRobot(robots, SetDamageVo);
        }
        internal void PlayerDeath(BaseDisplay baseDisplay)
        {
            // Marks the robot dead by name, then checks whether failure must be reported.
            dicRobotDeathState[baseDisplay.GetVo().Name] = true;
            SendDeath();
        }
        public void SendDeath()
        {
            // Reports failure only in a team copy map in robot mode, when no robot is marked alive
            // and the player's controller state is 11. An empty death map also passes the alive
            // test.
            if (IsTeamCopyMap() && Singleton<PlayerRobotMgr>.Instance.IsPVPRobot && !dicRobotDeathState.ContainsValue(false) && (AppMap.Instance.me.Controller.ACTControler.State == 11))
            {
                robotCopyFail();
            }
        }

        internal void SetDamageVo(PlayerDisplay dispaly)
        {
            // Turns off map sync, enables the robot's AI and gives it the player's fightCamp.
            MapParser.Instance.NeedSyn = false;
            dispaly.Controller.AiController.SetAi(true);
            dispaly.GetMeVoByType<PlayerVo>().fightCamp = MeVo.instance.fightCamp;
            dicRobotDisplay.Add(dispaly);
            // Registers the robot as alive, so SendDeath waits for its death too.
            dicRobotDeathState[dispaly.GetVo().Name] = false;
            // When the second display arrives, it builds one CacheDamageVo per robot and links it
            // to that robot's PlayerVo. It then adds the player's DamageInfoView entry, renamed to
            // the player's own name and id, so two robots give three entries.
            if (dicRobotDisplay.Count >= 2)
            {
                foreach (BaseDisplay one in dicRobotDisplay)
                {
                    var cvo = new CacheDamageVo();
                    var pvo = one.GetMeVoByType<PlayerVo>();
                    cvo.Name = pvo.Name;
                    cvo.Id = pvo.Id;
                    pvo.CacheDamageVo = cvo;

                    ListDamages.Add(cvo);
                }
                ListDamages.Add(com.game.module.DamageInfo.DamageInfoView.DamageVos[0]);
                com.game.module.DamageInfo.DamageInfoView.DamageVos[0].Name = MeVo.instance.Name;
                com.game.module.DamageInfo.DamageInfoView.DamageVos[0].Id = MeVo.instance.Id;
            }
        }

        public void UpdateTeamList(List<PTeamListInfo> teams)
        {
            // Keeps the server list by reference and notifies with UPDATE_TEAM_LIST.
            ListTeamList = teams;
            DataUpdate(UPDATE_TEAM_LIST);
        }
    }
}
