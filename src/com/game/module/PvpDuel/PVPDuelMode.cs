/*
 * Holds the client-side PvP duel state and exchanges it with the server through message module 36.
 * The request methods each write one request into a new MemoryStream and send it under module 36
 * with their own sub-id. The Update methods take the decoded 36-series messages, store them in the
 * properties and call DataUpdate with an UPDATE_ code, so views subscribed to dataUpdated, such as
 * the two rank views, can refresh. NeedWaiting and AutoMatchNext carry matching state between
 * calls: UpdateResult sets AutoMatchNext, and OnEnterCity later uses it to queue the next match
 * request.
 */
using com.game.module.test;
using System.Collections.Generic;
using System.IO;
using Proto;
using com.game.vo;
using PCustomDataType;
using com.game.module.Experience;
using com.game.module.login.rolecreate;
using com.game.Public.Message;
using com.game;
using com.u3d.bases.display.character;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelMode : BaseMode<PVPDuelMode>
    {

        /// <summary>
        /// Codes passed to DataUpdate; subscribers compare the int they receive against these to
        /// choose what to refresh, so each value must stay distinct.
        /// </summary>
        public const int UPDATE_MY_PVP = 1;
        public const int UPDATE_MATCH = 2;
        public const int UPDATE_MATCH_CANCEL = 3;
        public const int UPDATE_MATCH_OK = 4;
        public const int UPDATE_DRAGONCARD = 5;
        public const int UPDATE_RANK = 6;
        public const int UPDATE_START = 7;
        public const int UPDATE_ISOPEN = 8;
        public const int UPDATE_RANK_CROSS = 9;
        /// <summary>
        /// Declared as byte, but it widens to int when passed to DataUpdate or compared with a
        /// subscriber's int, so it behaves like the int codes.
        /// </summary>
        public const byte UPDATE_MOPUP_STATE = 10;


        /// <summary>
        /// 对手职业
        /// </summary>
        public byte EnemyJob
        {
            get;
            private set;
        }
        /// <summary>
        /// 对手名字
        /// </summary>
        public string EnemyName
        {
            get;
            private set;
        }
        /// <summary>
        /// 我的信息
        /// </summary>
        public PvpDuelPanelInfoMsg_36_1 MyInfo
        {
            get;
            private set;
        }
        /// <summary>
        /// 战斗结果
        /// </summary>
        public PvpDuelBattleResultMsg_36_9 Result
        {
            get;
            private set;
        }
        /// <summary>
        /// 排行榜
        /// </summary>
        public List<PPvpDuelRank> Rank { get; private set; }
        public PvpDuelCrossRankMsg_36_13 RankCross { get; private set; }
        public PBattleRole PBattleRole { get; private set; }
        public uint DragonCard { get; private set; }
        /// <summary>
        /// 是否在匹配中
        /// </summary>
        private bool _isMatching;
        /// <summary>
        /// 是否需要等待
        /// </summary>
        public bool NeedWaiting { get; set; }
        /// <summary>
        /// 活动是否开启
        /// </summary>
        public bool IsActivityStart { get; set; }
        /// <summary>
        /// 打完后自动匹配下一个
        /// </summary>
        public bool AutoMatchNext;
        /// <summary>
        /// 与主城客户端协议 1:要开始扫荡 2:不扫荡
        /// </summary>
        public enum MopUpOpr : int { Confirm = 1, Cancel}
        /// <summary>
        /// 0: 无扫荡 1进行中 2己完成
        /// </summary>
        public enum MopUpState : int { No = 0, Ing, Over }
        /// <summary>
        /// Set only by UpdateMopUpState from a raw byte; an enum cast does not check its range, so
        /// a server value outside 0-2 is stored unchanged.
        /// </summary>
        public MopUpState mopUpState;
        /// <summary>
        /// 申请我的决斗信息
        /// </summary>
        public void ApplyMyPVPInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_36.write_36_1(stream);
            AppNet.gameNet.send(stream, 36, 1);
        }

        /// <summary>
        /// 申请匹配
        /// </summary>
        public void ApplyMatch(bool _isMatch)
        {
            // NeedWaiting is set before anything is sent: true after a match request, false after
            // a cancel. UpdateMatch and UpdateMatchCancel set it again when the server answers.
            NeedWaiting = _isMatch;
            if (_isMatch)
            {
                IsActivityStart = true;
                if (IsActivityStart)
                {
                    MemoryStream stream = new MemoryStream();
                    Module_36.write_36_5(stream);
                    AppNet.gameNet.send(stream, 36, 5);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("PVPDuelMode_100"), MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                // Passing false sends the cancel request under sub-id 6 instead of the match
                // request.
                MemoryStream stream = new MemoryStream();
                Module_36.write_36_6(stream);
                AppNet.gameNet.send(stream, 36, 6);
            }
        }

        /// <summary>
        /// 申请挑战
        /// </summary>
        public void ApplyFight()
        {
            MemoryStream stream = new MemoryStream();
            Module_36.write_36_10(stream);
            AppNet.gameNet.send(stream, 36, 10);
        }
        /// <summary>
        /// 申请排行榜
        /// </summary>
        public void GetTopRank()
        {
            MemoryStream stream = new MemoryStream();
            Module_36.write_36_4(stream);
            AppNet.gameNet.send(stream, 36, 4);
        }
        /// <summary>
        /// 申请跨服排行榜
        /// </summary>
        public void GetCrossRank(byte page = 1)
        {
            MemoryStream stream = new MemoryStream();
            // page is a byte, so callers that pass page + 1 cast it down, and a value above 255
            // wraps.
            Module_36.write_36_13(stream, page);
            AppNet.gameNet.send(stream, 36, 13);
        }

        internal void Mopup(MopUpOpr mopUpOpr)
        {
            MemoryStream stream = new MemoryStream();
            // The enum is written as a single byte, so Confirm goes out as 1 and Cancel as 2.
            Module_36.write_36_14(stream, (byte)(int)mopUpOpr);
            AppNet.gameNet.send(stream, 36, 14);
        }
        /// <summary>
        /// 给客户端用的打斗结果
        /// </summary>
        /// <param name="pkResult">打斗结果</param>
        internal void SendResult(PkResult pkResult)
        {
            MemoryStream stream = new MemoryStream();
            // The PkResult value is narrowed to one byte before writing, so only values from 0 to
            // 255 arrive unchanged.
            Module_36.write_36_16(stream, (byte)(int)pkResult);
            AppNet.gameNet.send(stream, 36, 16);
        }

        /// <summary>
        /// 排行榜数据更新
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateRank(PvpDuelRankListMsg_36_4 msg)
        {
            // The list reference from the message replaces the previous one whole; nothing is
            // merged.
            this.Rank = msg.list;
            DataUpdate(UPDATE_RANK);
        }
        /// <summary>
        /// 跨服排行榜数据更新
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateRankCross(PvpDuelCrossRankMsg_36_13 msg)
        {
            // The whole message is kept so that page and pageSum stay with the list;
            // PVPDuelRankCrossView compares them to decide whether to append rows.
            this.RankCross = msg;
            DataUpdate(UPDATE_RANK_CROSS);
        }

        /// <summary>
        /// 更新我的战斗信息
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateMyPVPInfo(PvpDuelPanelInfoMsg_36_1 msg)
        {
            this.MyInfo = msg;
            DataUpdate(UPDATE_MY_PVP);
        }

        public void UpdateMatch()
        {
            NeedWaiting = true;
            DataUpdate(UPDATE_MATCH);
        }

        public void UpdateMatchCancel()
        {
            NeedWaiting = false;
            DataUpdate(UPDATE_MATCH_CANCEL);
        }

        public void UpdateMathOk(byte job, string name)
        {
            // If the server sends no name, a random one from getRandomName(1, 0ul) is used, so the
            // view always has text. When UpdateRobot runs after this, it reuses EnemyName for an
            // unnamed robot, so both show the same name.
            this.EnemyJob = job;
            if (string.IsNullOrEmpty(name))
            {
                name = Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0ul);
            }
            this.EnemyName = name;
            DataUpdate(UPDATE_MATCH_OK);
        }

        public void UpdateResult(PvpDuelBattleResultMsg_36_9 msg)
        {
            // Ends the fight on the client: the countdown effect is cleared, waiting is cleared
            // and the result is stored. Then AI is turned off for every player on the map and for
            // their pets, so nobody keeps acting while the result view is open.
            PkStartCountdownControl.ClearTimeEffect();
            PVPDuelMode.Instance.NeedWaiting = false;
            this.Result = msg;
            foreach (PlayerDisplay player in AppMap.Instance.playerList)
            {
                // Players without a controller or AI controller are skipped, and so are their
                // pets.
                if (player == null || player.Controller == null || player.Controller.AiController == null) continue;
                player.Controller.AiController.SetAi(false);
                player.SetPetAIEnabled(false);
            }
            Singleton<PvPDuelResultView>.Instance.OpenView();
            // OnEnterCity reads this flag to send the next match request.
            AutoMatchNext = true;
        }

        public void UpdateDragoncard(uint dragonCard)
        {
            this.DragonCard = dragonCard;
            this.DataUpdate(UPDATE_DRAGONCARD);
        }
        /// <summary>
        /// 更新开启状态
        /// </summary>
        /// <param name="isOpen"></param>
        public void UpdateOpen(bool isOpen)
        {
            // The raw server flag is stored, but the ExperienceMode event gets the ShowTips
            // getter, so the button also depends on the level open check.
            ShowTips = isOpen;
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent((int)OpenLevelLimitManager.ExpActIdx.PVPDUEL,this.ShowTips));
            DataUpdate(UPDATE_ISOPEN);
        }

        public override bool ShowTips
        {
            get
            {
                // True only when the server reported the duel open and CheckOpenState passes for
                // the PVPDUEL entry.
                return this._ShowTips && OpenLevelLimitManager.CheckOpenState((int)OpenLevelLimitManager.ExpActIdx.PVPDUEL, false);
            }
            set
            {
                this._ShowTips = value;
            }
        }

        bool _ShowTips;

        internal void UpdateMopUpState(byte state)
        {
            this.mopUpState = (MopUpState)state;
            this.DataUpdate(UPDATE_MOPUP_STATE);
        }

        internal void UpdateRobot(List<PRobot> robots)
        {
            // Only the first robot gets a fallback name: EnemyName if one was set, otherwise a
            // random one. An empty list renames nothing. SetRobotAi is passed to SetRobot as the
            // callback for the enemy display.
            if (robots.Count > 0 && string.IsNullOrEmpty(robots[0].name))
            {
                robots[0].name = EnemyName == null? Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0ul) : EnemyName;
            }
            Singleton<PlayerRobotMgr>.Instance.SetRobot(robots, SetRobotAi);
        }

        public void SetRobotAi(PlayerDisplay enemyDisplay)
        {
            if (enemyDisplay != null)
            {
                // A null display does nothing. Otherwise map sync is turned off and the enemy runs
                // on local AI. Its fightCamp is set opposite to mine: if mine is 1 it gets 2, and
                // any other value of mine gives it 1.
                MapParser.Instance.NeedSyn = false;
                enemyDisplay.Controller.AiController.SetAi(true);
                //因为服务器上是角色是默认我是一边的,所以显示的阵营是自己是主动的
                enemyDisplay.GetMeVoByType<PlayerVo>().fightCamp = (MeVo.instance.fightCamp == 1 )? (byte)2 : (byte)1;
            }
        }

        /// <summary>
        /// 当我进入主城地图
        /// </summary>

        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                // After a one-second delay, a match is requested only if the duel view is open. If
                // it is not open, AutoMatchNext stays true and the next city entry tries again.
                vp_Timer.In(1, delegate
                {
                    if (PVPDuelView.Instance.IsOpened)
                    {
                        this.ApplyMatch(true);
                        this.AutoMatchNext = false;
                    }

                });
            }
        }
    }
}
