/*
 * Runs the promotion-battle lobby window: a player ranking on the left, a guild ranking on the
 * right, the player's own rank and score, a match button and a turn or countdown label. While the
 * window is open it re-requests both rankings and the entry count from GuildBattleControl every
 * five seconds. The answers come back through GuildBattleMode's dataUpdatedWithParam and fill the
 * grids. The window stays hidden until the first guild ranking arrives. The turn label is redrawn
 * on round, promotion-start and ready events. Before the player is ready and while the promotion
 * is running, a repeating vp_Timer redraws it.
 */
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using com.game.manager;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.module.map;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using com.game.module.SystemData;
using com.game.Public.Message;

namespace com.game.module.GuildBattle
{
    class GuildBattlePromotionView : BaseView<GuildBattlePromotionView>
    {
        private UIGrid leftGrid;
        private UIGrid rightGrid;
        private Button matchButton;
        private UILabel labCount;
        private UILabel myNum;
        private UILabel myJifen;
        private GameObject leftMode;

        /// <summary>
        /// Shown as the denominator of the entry count label.
        /// </summary>
        private const byte MAXNUM = 30;

        public override string url
        {
            get { return "UI/GuildBattle/GuildBattlePromotion.assetbundle"; }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                this.CloseView();
            };

            leftGrid = FindInChild<UIGrid>("left/container/oncenter");
            rightGrid = FindInChild<UIGrid>("right/container/oncenter");
            // Row "0" of the left grid acts as the template that extra rows are cloned from.
            leftMode = FindChild("left/container/oncenter/0");

            labCount = FindInChild<UILabel>("count");
            myNum = FindInChild<UILabel>("my/num");
            myJifen = FindInChild<UILabel>("my/jifen");
            matchButton = FindInChild<Button>("btn_match");
            labelTurnInfo = FindInChild<UILabel>("turnInfo");

            FindInChild<Button>("rule").onClick = (GameObject o) =>
            {
                RulesView.instance.ShowWindow(192, null);
            };

            matchButton.onClick = OnMatch;
            // The count label, match button and whole window start hidden; the guild ranking
            // handler reveals them.
            NGUITools.SetActive(labCount, false);
            matchButton.SetActive(false);
            gameObject.SetActive(false);
            GetData();
        }

        /// <summary>
        /// Resetting nextTime here restarts the five-second polling interval on every request.
        /// </summary>
        private void GetData()
        {
            nextTime = Time.time;
            Singleton<GuildBattleControl>.Instance.GetGuildWarRoleRank();
            Singleton<GuildBattleControl>.Instance.GetGuildWarTotemRank();
            Singleton<GuildBattleControl>.Instance.GetGuildEnterNum();
        }

        private float nextTime = 0;

        /// <summary>
        /// With nextTime at 10.0, requests fire again once Time.time passes 15.0.
        /// </summary>
        public override void Update()
        {
            if (Time.time - nextTime > 5)
            {
                GetData();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            guildBattleUpdateTurnInfo();
        }

        /// <summary>
        /// Stops the repeating countdown so it does not keep writing to a label that is closing.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            if (vp_Timer.Contains("guildBattleUpdateTurnInfo"))
            {
                vp_Timer.CancelAll("guildBattleUpdateTurnInfo");
            }
        }


        /// <summary>
        /// Asks for the entry count again, then moves the player to scene 40015.
        /// </summary>
        void OnMatch(GameObject obj)
        {
            Singleton<GuildBattleControl>.Instance.GetGuildEnterNum();
            Singleton<MapMode>.Instance.changeScene(40015u, false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// All three codes only change what the turn label and match button show, so they share one
        /// redraw.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<GuildBattleMode>.Instance)
            {
                if (code == GuildBattleMode.UPDATE_ROUND)
                {
                    guildBattleUpdateTurnInfo();
                }
                else if (code == GuildBattleMode.UPDATE_PROMOTION_START)
                {
                    guildBattleUpdateTurnInfo();
                }
                else if (code == GuildBattleMode.UPDATE_IS_READY)
                {
                    guildBattleUpdateTurnInfo();
                }
            }
        }
        private UILabel labelTurnInfo;

        /// <summary>
        /// Chooses the turn text from the static flags, with IsReady checked before
        /// IsPromotionStart. Then it enables the match button only when the promotion is running
        /// and the player is not yet ready.
        /// </summary>
        void guildBattleUpdateTurnInfo()
        {
            if (GuildBattleMode.IsReady)
            {
                // Once the player is ready, the countdown timer is no longer needed, so it is
                // cancelled.
                if (vp_Timer.Contains("guildBattleUpdateTurnInfo"))
                {
                    vp_Timer.CancelAll("guildBattleUpdateTurnInfo");
                }
                byte currentRound = Singleton<GuildBattleMode>.Instance.Round;
                // Round 0 has no entry in GetTurnTime, so the label is left empty.
                if (currentRound == 0)
                {
                    labelTurnInfo.text = string.Empty;
                }
                else
                {
                    labelTurnInfo.text = string.Format(LanguageManager.GetWord("GuildBattlePromotionView_100"), currentRound, Singleton<GuildBattleMode>.Instance.GetTurnTime(currentRound));
                }
            }
            else if (GuildBattleMode.IsPromotionStart)
            {
                // The Contains check stops a second repeating timer from starting when this method
                // is called again by an event or by the timer itself.
                if (!vp_Timer.Contains("guildBattleUpdateTurnInfo"))
                {
                    vp_Timer.In(1, guildBattleUpdateTurnInfo, 100000000);
                }
                // Shows the time left until BattlePromotionEndTime, formatted by
                // TimeUtil.GetTimeMmss; e.g. end 1600 at timestamp 1450 formats 150.
                labelTurnInfo.text = LanguageManager.GetWord("GuildBattlePromotionView_200") + TimeUtil.GetTimeMmss(Singleton<GuildBattleMode>.Instance.BattlePromotionEndTime - ServerTime.Instance.Timestamp);
            }
            matchButton.isEnabled = !GuildBattleMode.IsReady && GuildBattleMode.IsPromotionStart;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                case GuildBattleMode.UPDATE_WARROLERANK:
                    DataUpdatedWarRoleRank((List<PGuildWarRoleRank>)param);
                    break;
                case GuildBattleMode.UPDATE_WARTOTEMRANK:
                    DataUpdatedWarTotemRank((List<PGuildWarTotemRank>)param);
                    // The first guild ranking makes the window visible.
                    gameObject.SetActive(true);
                    break;
                case GuildBattleMode.UPDATE_ENTERNUM:
                    // An entry count of 12 reads "12/30".
                    labCount.text = param.ToString() + "/" + MAXNUM;
                    break;
            }
        }

        private void DataUpdatedWarRoleRank(List<PGuildWarRoleRank> roleRanks)
        {
            myNum.text = "0";
            myJifen.text = "0";
            // Runs to whichever is larger, the existing rows or the ranking count. With 3 rows and
            // 5 entries, rows 3 and 4 are created; with 5 rows and 2 entries, rows 2 to 4 are
            // hidden.
            for (int i = 0; i < leftGrid.transform.childCount || i < roleRanks.Count; i++)
            {
                GameObject rowObj = NGUITools.FindChild(leftGrid.gameObject, i.ToString());
                if (rowObj == null)
                {
                    //添加新的item
                    rowObj = NGUITools.AddChild(leftGrid.gameObject, leftMode);
                    rowObj.name = i.ToString();
                    NGUITools.FindInChild<UISprite>(rowObj, "bg").spriteName = i % 2 == 0 ? "liebiaodi2" : "liebiaodi1";
                    UILabel numLab = NGUITools.FindInChild<UILabel>(rowObj, "num");
                    UISprite numSp = NGUITools.FindInChild<UISprite>(rowObj, "background");
                    // The first three places get a rank sprite from UIUtils.GetRankSpriteName, and
                    // later places show their number as text. This is set only when a row is
                    // created, because a row's index never changes.
                    switch (i)
                    {
                        case 0:
                        case 1:
                        case 2:
                            numSp.spriteName = UIUtils.GetRankSpriteName((byte)(i + 1));
                            NGUITools.SetActive(numSp, true);
                            NGUITools.SetActive(numLab, false);
                            break;
                        default:
                            numLab.text = (i + 1).ToString();
                            NGUITools.SetActive(numLab, true);
                            NGUITools.SetActive(numSp, false);
                            break;
                    }
                }
                if (i < roleRanks.Count)
                {
                    PGuildWarRoleRank data = roleRanks[i];
                    NGUITools.FindInChild<UILabel>(rowObj, "name").text = data.name;
                    NGUITools.FindInChild<UILabel>(rowObj, "zhanli").text = data.score.ToString();
                    rowObj.SetActive(true);
                    // The player's own position and score appear at the bottom; both stay "0" if
                    // the player is not in the list.
                    if (data.id == MeVo.instance.Id)
                    {
                        myNum.text = data.pos.ToString();
                        myJifen.text = data.score.ToString();
                    }
                }
                else
                {
                    rowObj.SetActive(false);
                }
            }
            leftGrid.Reposition();
        }

        private void DataUpdatedWarTotemRank(List<PGuildWarTotemRank> totemRanks)
        {
            // Only rows already in the right grid are filled, so entries beyond that count are not
            // shown.
            for (int i = 0; i < rightGrid.transform.childCount; i++)
            {
                GameObject rowObj = NGUITools.FindChild(rightGrid.gameObject, i.ToString());
                if (i < totemRanks.Count)
                {
                    PGuildWarTotemRank data = totemRanks[i];
                    NGUITools.FindInChild<UILabel>(rowObj, "name").text = "【S" + data.serverId + "】" + data.guildName;
                    NGUITools.FindInChild<UILabel>(rowObj, "zhanli").text = data.hp.ToString();
                    rowObj.SetActive(true);
                    // If the player's guild is in the ranking, the match button and entry count
                    // appear. Only guildId is compared, not server.
                    if (MeVo.instance.guildId == data.guildId)
                    {
                        matchButton.SetActive(true);
                        NGUITools.SetActive(labCount, true);
                    }
                }
                else
                {
                    rowObj.SetActive(false);
                }
            }
        }
    }
}
