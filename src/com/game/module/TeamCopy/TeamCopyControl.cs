/*
 * Receives the team-dungeon server messages: NetListener binds each command string to a handler,
 * and each handler reads its message from the packet stream and passes the result on to
 * TeamCopyMode, the chat module, the waiting view or a popup view. The class keeps no state of its
 * own; shared values such as the team list, teamCopyRateList and zanNum live in TeamCopyMode.
 * Several handlers close the waiting view opened for a request, and non-zero result codes are
 * shown through ErrorCodeManager. A praise result is announced only for a role found in the rate
 * list that CMD_49_14 stored.
 */
using System;
using com.game;
using com.net;
using com.net.interfaces;
using Proto;
using Com.Game.Module.Waiting;
using Com.Game.Module.Chat;
using com.game.module.test;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyControl : BaseControl<TeamCopyControl>
    {
        public TeamCopyControl() { }

        /// <summary>
        /// Maps each server command string to the handler that reads its message type; adding a
        /// message type means adding both a handler and an entry here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("12545", Fun_49_1);   
            AppNet.main.addCMD("12546", Fun_49_2);
            AppNet.main.addCMD("12547", Fun_49_3); 
            AppNet.main.addCMD("12548", Fun_49_4); 
            AppNet.main.addCMD("12549", CMD_49_5);
            AppNet.main.addCMD("12550", CMD_49_6);                        
            AppNet.main.addCMD("12551", CMD_49_7);
            AppNet.main.addCMD("12552", CMD_49_8);
            AppNet.main.addCMD("12553", CMD_49_9);
            AppNet.main.addCMD("12554", CMD_49_10);
            AppNet.main.addCMD("12555", CMD_49_11);
            AppNet.main.addCMD("12556", CMD_49_12);
            AppNet.main.addCMD("12557", CMD_49_13);
            AppNet.main.addCMD("12558", CMD_49_14);
            AppNet.main.addCMD("12559", CMD_49_15);
            AppNet.main.addCMD("12560", CMD_49_16);
            AppNet.main.addCMD("12561", CMD_49_17);
            AppNet.main.addCMD("12562", CMD_49_18);
            AppNet.main.addCMD("12563", Fun_49_19);
            AppNet.main.addCMD("12564", Fun_49_20);
            AppNet.main.addCMD("12565", Fun_49_21);

            //跨服副本
            AppNet.main.addCMD("12566", Fun_49_22);
            
        }

        /// <summary>
        /// 跨服副本界面组队列表
        /// </summary>
        void Fun_49_22(INetData receiveData)
        {            
            // The team list is passed through as received, unsorted and unfiltered.
            TeamDungeonTeamListMsg_49_22 message = new TeamDungeonTeamListMsg_49_22();
            message.read(receiveData.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateTeamList(message.list);
         
        }
        void Fun_49_19(INetData receiveData)
        {
            TeamDungeonMirrorMsg_49_19 message = new TeamDungeonMirrorMsg_49_19();
            message.read(receiveData.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateRobot(message.list);
        }

        private void Fun_49_1(INetData data)
        {
            TeamDungeonInfoMsg_49_1 message = new TeamDungeonInfoMsg_49_1();
            message.read(data.GetMemoryStream());
            // Closes the waiting view before the info update, then hands over the dungeon list
            // together with the overall run cap and the total runs used.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<TeamCopyMode>.Instance.UpdateTeamCopyInfo(message.dungeonList, message.maxTimes, message.sumUseTimes);
        }

        private void Fun_49_2(INetData data)
        {
            TeamDungeonMatchMsg_49_2 message = new TeamDungeonMatchMsg_49_2();  
            message.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // A non-zero code means the match request failed, and no match state is changed.
            if (message.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
                Singleton<WaitingView>.Instance.CloseView();
            }
            else
            {
                if (message.mapId == 96203) //异服副本，特殊处理
                {
                    // 请求成功，进入匹配状态
                    Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelMode>.Instance.UpdateMatchOK(message.type);
                }
                else
                {
                    // For ordinary maps a reply with type 2 changes nothing, while other types put
                    // TeamCopyMode into matching; the special map above forwards every type to
                    // CrossTeamDuelMode.
                    if (message.type != 2)
                    {
                        // 请求成功，进入匹配状态
                        Singleton<TeamCopyMode>.Instance.UpdateMatchOK(message.type);
                    }
                }
            }
        }

        private void Fun_49_3(INetData data)
        {
            TeamDungeonCancelMatchMsg_49_3 message = new TeamDungeonCancelMatchMsg_49_3();
            message.read(data.GetMemoryStream());
            // The message body is read, but only its arrival matters here.
            Singleton<TeamCopyMode>.Instance.UpdateMatchCancel();
        }

        private void Fun_49_4(INetData data)
        {
            TeamDungeonCreateTeamMsg_49_4 message = new TeamDungeonCreateTeamMsg_49_4();
            message.read(data.GetMemoryStream());
            // Only failures are reported; a successful reply produces no UI change in this
            // handler.
            Singleton<WaitingView>.Instance.CloseView();
            if (message.code != 0)
                com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
        }

        private void CMD_49_5(INetData data)
        {
            TeamDungeonTeamInfoMsg_49_5 message = new TeamDungeonTeamInfoMsg_49_5();
            message.read(data.GetMemoryStream());
            // The whole message object is stored as the current team info instead of being copied
            // field by field.
            Singleton<TeamCopyMode>.Instance.TeamInfo = message;
        }

        private void CMD_49_6(INetData data)
        {
            TeamDungeonQuitTeamMsg_49_6 message = new TeamDungeonQuitTeamMsg_49_6();
            message.read(data.GetMemoryStream());
            // The team is left in TeamCopyMode first; the reason only picks the notice, and
            // reasons other than 1, 2 or 3 show none.
            Singleton<TeamCopyMode>.Instance.QuitTeamOk();
            if (message.reason == 1)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_100"));
            }
            else if (message.reason == 2)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_200"));
            }
            else if (message.reason == 3)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1000"));
            }
        }

        private void CMD_49_7(INetData data)
        {
            TeamDungeonMemberDamageMsg_49_7 message = new TeamDungeonMemberDamageMsg_49_7();
            message.read(data.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateMemberDamage(message.list);
        }

        private void CMD_49_8(INetData data)
        {
            TeamDungeonInviteMsg_49_8 message = new TeamDungeonInviteMsg_49_8();
            message.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            string content = string.Empty;
            // The map row is fetched before the early return below, and its name appears in every
            // invitation text.
            var copyVo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMapVo>(message.mapId);

            // The player's own invitation is dropped unless it came on channel 1, so a leader does
            // not see their own recruitment post on the other channels.
            if (message.leaderId == com.game.vo.MeVo.instance.Id && message.channel != 1)
                return;
            // Channels 2 and 3 also pop a notice and use the 600 text (special map) or the 400
            // text; every other channel uses the 500 text. All three formats get teamId, mapId,
            // the map name and the sender's fight value as arguments {0} to {3}.
            if (message.channel == 2||message.channel==3)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_300"));
                if (message.mapId == 96203) //异服副本，特殊处理
                {
                    content = string.Format(LanguageManager.GetWord("TeamCopyControl_600"), message.teamId, message.mapId, copyVo.name, message.myFight);
                }
                else
                {
                    content = string.Format(LanguageManager.GetWord("TeamCopyControl_400"), message.teamId, message.mapId, copyVo.name, message.myFight);
                }                
            }
            else
                content = string.Format(LanguageManager.GetWord("TeamCopyControl_500"), message.teamId, message.mapId, copyVo.name, message.myFight);
            // The formatted text is posted to chat under the leader's identity and on the channel
            // the invitation came from.
            Singleton<ChatMode>.Instance.AddMsg(message.leaderId, message.leaderName, message.sex, message.job, message.lvl, message.vip, content, message.channel);
        }

        private void CMD_49_9(INetData data)
        {
            TeamDungeonApplyInviteMsg_49_9 message = new TeamDungeonApplyInviteMsg_49_9();
            message.read(data.GetMemoryStream());
            // On success the team list view is closed.
            if (message.code != 0)
                com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
            else
                Singleton<TeamCopyListView>.Instance.CloseView();

        }

        private void CMD_49_10(INetData data)
        {
            TeamDungeonKickOtherMsg_49_10 message = new TeamDungeonKickOtherMsg_49_10();
            message.read(data.GetMemoryStream());            
        }

        /// <summary>The team of robots is all dead (TeamCopyMode's 49_20): the copy is lost.</summary>
        private void Fun_49_20(INetData data)
        {
            new TeamDungeonResultMsg_49_20().read(data.GetMemoryStream());
            // Shows the copy-failed view with the death reason; the result message is read only to
            // consume it.
            Singleton<Com.Game.Module.Copy.CopyControl>.Instance.OpenCopyFailView((int)Com.Game.Module.Copy.CopyFailReason.DEATH, 0);
        }

        /// <summary>The damage of the player and his robots is taken (TeamCopyMode's 49_21).</summary>
        private void Fun_49_21(INetData data)
        {
            new TeamDungeonDamageRankMsg_49_21().read(data.GetMemoryStream());
        }

        private void CMD_49_11(INetData data)
        {
            TeamDungeonFirstKillerMsg_49_11 message = new TeamDungeonFirstKillerMsg_49_11();
            message.read(data.GetMemoryStream());
            // The view receives the whole message and sorts its killer list itself.
            Singleton<TeamCopyFirstKillView>.Instance.OpenView(message);
        }

        private void CMD_49_12(INetData data)
        {
            TeamDungeonCanInvitePeopleMsg_49_12 message = new TeamDungeonCanInvitePeopleMsg_49_12();
            message.read(data.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateCanInviteList(message.relationList, message.guildMemberList);
        }

        private void CMD_49_13(INetData data)
        {
            TeamDungeonActivityStateMsg_49_13 message = new TeamDungeonActivityStateMsg_49_13();
            message.read(data.GetMemoryStream());
            Singleton<TeamCopyMode>.Instance.UpdateActivityState(message.state);
        }

        private void CMD_49_14(INetData data)
        {
            TeamDungeonGradeInfoMsg_49_14 message = new TeamDungeonGradeInfoMsg_49_14();
            message.read(data.GetMemoryStream());
            // Sorted by damage, highest first, before storing, so teamCopyRateList is in ranking
            // order for anyone who reads it.
            message.list.Sort(new Comparison<PCustomDataType.PMemberGrade>(SortList));
            Singleton<TeamCopyMode>.Instance.teamCopyRateList = message.list;
        }

        private void CMD_49_15(INetData data)
        {
            TeamDungeonPraiseMemberMsg_49_15 message = new TeamDungeonPraiseMemberMsg_49_15();
            message.read(data.GetMemoryStream());
            // On success the praised member's name is looked up in the stored rate list; if roleId
            // is not there, nothing is shown.
            if (message.code == 0)
            {
                foreach (PCustomDataType.PMemberGrade vo in Singleton<TeamCopyMode>.Instance.teamCopyRateList)
                {
                    if (vo.id == message.roleId)
                    { 
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_700") + vo.name + LanguageManager.GetWord("TeamCopyControl_800"));
                    }
                }
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
            }
        }

        private void CMD_49_16(INetData data)
        {
            TeamDungeonPraiseInfoMsg_49_16 message = new TeamDungeonPraiseInfoMsg_49_16();
            message.read(data.GetMemoryStream());
            // Sets the praise count from the server and raises update code 10.
            Singleton<TeamCopyMode>.Instance.zanNum = message.num;
            Singleton<TeamCopyMode>.Instance.DataUpdate(10);
        }

        private void CMD_49_17(INetData data)
        {
            TeamDungeonRecvPraiseMsg_49_17 message = new TeamDungeonRecvPraiseMsg_49_17();
            message.read(data.GetMemoryStream());            
            // Receiving praise raises the local count by one instead of taking a total from the
            // server, then raises update code 11.
            Singleton<TeamCopyMode>.Instance.zanNum++;
            com.game.Public.Message.MessageManager.Show(message.name + LanguageManager.GetWord("TeamCopyControl_900"));
            Singleton<TeamCopyMode>.Instance.DataUpdate(11);
        }

        private void CMD_49_18(INetData data)
        {
            TeamDungeonChangeMapMsg_49_18 message = new TeamDungeonChangeMapMsg_49_18();
            message.read(data.GetMemoryStream());
            // On error the copy is not changed, and the name lookup below is skipped.
            if (message.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(message.code);
                return;
            }
            Singleton<TeamCopyMode>.Instance.ChangeCopy(message.mapId);
            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1100") + com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysMapVo>(message.mapId).name);
        }

        /// <summary>
        /// Comparison for descending damage: e.g. damages 300, 500 and 100 sort to 500, 300, 100.
        /// Equal damages compare as 0, and List.Sort is not stable, so their order is not kept.
        /// </summary>
        private int SortList(PCustomDataType.PMemberGrade left, PCustomDataType.PMemberGrade right)
        {
            if (left.damage < right.damage)
            {
                return 1;
            }
            else if (left.damage > right.damage)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }       
    }
}
