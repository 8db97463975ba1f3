/*
 * Renders the battle overlay for the guild promotion war map. BattleView opens it through TryOpen
 * when that map is active. The left slots show the top three totems with their HP and the right
 * slots the top three players with their scores, both fed by GuildBattleMode notifications, along
 * with a message line that hides itself. A single label serves the revive, quit and activity-over
 * countdowns, and cdType picks the text and the cancel button's behavior. Update ticks once per
 * second: it steps the counters and tries to hand in collected items when the player stands near
 * their own guild's totem.
 */
using Assets.Scripts.com.game.module.KingWar;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.module.battle;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.display.character;
using Com.Game.Module.Chat;

namespace com.game.module.GuildBattle
{
    public class GuildWarPromotion : BaseView<GuildWarPromotion>, BattleViewNode
    {
        /// <summary>
        /// Three fixed slots per side, bound in Init to the children "l/0".."l/2" and "r/0".."r/2".
        /// </summary>
        GuildWarPromotionItem[] lItems = new GuildWarPromotionItem[3];
        GuildWarPromotionItem[] rItems = new GuildWarPromotionItem[3];
        UILabel labRevive;
        Button cancelBtn;


        private UILabel myTitle, message;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        /// <summary>
        /// Selects which countdown the shared label shows and what the cancel button does.
        /// </summary>
        CDType _cdType;
        CDType cdType
        {
            get
            {
                return _cdType;
            }
            set
            {
                _cdType = value;
            }
        }

        protected override void Init()
        {
            labRevive = FindInChild<UILabel>("revive");
            NGUITools.SetActive(labRevive, false);
            cancelBtn = FindInChild<Button>("revive/btn_quit");
            cancelBtn.onClick = OnCancelBtn;

            myTitle = FindInChild<UILabel>("myTitle");
            NGUITools.SetActive(myTitle, false);
            message = FindInChild<UILabel>("message");
            NGUITools.SetActive(message, false);
            for (int i = 0; i < lItems.Length; i++)
            {
                GuildWarPromotionItem item = new GuildWarPromotionItem(FindChild("l/" + i));
                lItems[i] = item;
            }
            for (int i = 0; i < rItems.Length; i++)
            {
                GuildWarPromotionItem item = new GuildWarPromotionItem(FindChild("r/" + i));
                rItems[i] = item;
            }
        }

        /// <summary>
        /// In DIE or ActOver the button asks to leave the copy at once. In QUIT it cancels the
        /// countdown by setting time to 0, after which Update switches back to Normal.
        /// </summary>
        private void OnCancelBtn(GameObject go)
        {
            if (cdType == CDType.DIE || cdType == CDType.ActOver)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else if (cdType == CDType.QUIT)
            {
                time = 0;
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Counters are reset so that a reopened view starts with no countdown running.
            time = 0;
            reviveTime = 0;
            needRevive = false;
            NGUITools.SetActive(labRevive, false);
        }

        /// <summary>
        /// The next Time.time at which the one-second tick runs.
        /// </summary>
        float UpdateTime;
        float UpMpTime;
        int time;
        float reviveTime;
        bool needRevive;
        /// <summary>
        /// The Time.time after which the message line is hidden; it is set 5 seconds ahead in
        /// ShowMessage.
        /// </summary>
        float closeMessageTime;

        public override void Update()
        {
            if (message.gameObject.activeSelf)
            {
                if (Time.time > closeMessageTime)
                {
                    NGUITools.SetActive(message, false);
                }
            }
            if (Time.time > UpdateTime)
            {
                UpdateTime = Time.time + 1;

                // Once per second: steps any active countdown, then tries to hand in collected
                // items.
                if (time > 0 || reviveTime > 0)
                {
                    ShowReviveTime();
                }
                GiveCollect();
            }
            // Runs every frame. While time is 0 the label is hidden and cdType is recomputed: DIE
            // while reviveTime is positive, otherwise Normal, calling ReLife(4) first if a revive
            // is still pending.
            if (time == 0)
            {
                NGUITools.SetActive(labRevive, false);
                if (reviveTime > 0)
                {
                    cdType = CDType.DIE;
                }
                else
                {
                    if (needRevive)
                    {
                        Singleton<RoleMode>.Instance.ReLife(4);
                        needRevive = false;
                    }
                    cdType = CDType.Normal;
                }
            }
        }

        /// <summary>
        /// 交采集
        /// </summary>
        private void GiveCollect()
        {
            // Nothing to hand in when the carried collect count is 0 or less.
            if (MeVo.instance.Collect <= 0) return;
            // The totem is the first map monster whose guild id and server id both match the
            // player's.
            MonsterDisplay totem = AppMap.Instance.monsterList.Find(delegate(MonsterDisplay o) { return o.Monster.guildId == MeVo.instance.guildId && o.Monster.servId == MeVo.instance.servId; });
            if (totem != null)
            {
                // A squared distance below 4 means within 2 world units; comparing squares avoids
                // a square root.
                if ((totem.GoBase.transform.position - AppMap.Instance.me.GoBase.transform.position).sqrMagnitude < 4)
                {
                    Singleton<GuildBattleControl>.Instance.GiveCollect();
                }
            }
        }

        /// <summary>
        /// Lowers both counters by one per tick and redraws the label for the current cdType. In
        /// DIE the cancel button is hidden, and when reviveTime reaches 0 ReLife(4) is called and
        /// needRevive is cleared, so Update does not revive a second time. In QUIT and ActOver,
        /// reaching 0 asks to leave the copy.
        /// </summary>
        private void ShowReviveTime()
        {
            time--;
            reviveTime--;
            NGUITools.SetActive(labRevive, true);
            cancelBtn.SetActive(true);
            if (cdType == CDType.DIE)
            {
                labRevive.text = reviveTime + LanguageManager.GetWord("BossTipsView_700");
                cancelBtn.SetActive(false);
                if (reviveTime == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    needRevive = false;
                    Singleton<RoleMode>.Instance.ReLife(4);
                }
            }
            else if (cdType == CDType.QUIT)
            {
                labRevive.text = time + LanguageManager.GetWord("PVPLuanDouBattleView_300");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
            }
            else if (cdType == CDType.ActOver)
            {
                labRevive.text = LanguageManager.GetWord("PVPLuanDouBattleView_400") + time +
                                 LanguageManager.GetWord("PVPLuanDouBattleView_500");
                if (time == 0)
                {
                    NGUITools.SetActive(labRevive, false);
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
            }
        }

        /// <summary>
        /// Always arms a 5-second revive. cdType switches to DIE only from Normal, so a running
        /// quit countdown keeps its label.
        /// </summary>
        public void Revive()
        {
            reviveTime = 5;
            needRevive = true;
            if (cdType != CDType.Normal) return;
            cdType = CDType.DIE;
            cancelBtn.SetActive(false);
            cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_600");
        }

        /// <summary>
        /// Wires the battle's stop button to start a 5-second quit countdown and relabel the cancel
        /// button.
        /// </summary>
        public void SetObjects(Button btn_quit)
        {
            btn_quit.onClick = delegate(GameObject obj)
            {
                time = 5;
                cdType = CDType.QUIT;
                cancelBtn.label.text = LanguageManager.GetWord("PVPLuanDouBattleView_100");
            };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Codes other than these three are ignored. A totem update also reactivates this
            // view's object.
            switch (code)
            {
                case (int)NotifyType.RoleRank:
                    DataUpdatedWarRoleRank(param as List<PCustomDataType.PGuildWarRoleRank>);
                    break;
                case (int)NotifyType.TotemRank:
                    DataUpdatedWarTotemRank(param as List<PCustomDataType.PGuildWarTotemRank>);
                    gameObject.SetActive(true);
                    break;
                case (int)NotifyType.ShowMessage:
                    ShowMessage(param.ToString());
                    break;
            }
        }

        private void DataUpdatedWarRoleRank(List<PCustomDataType.PGuildWarRoleRank> roleRanks)
        {
            NGUITools.SetActive(myTitle, false);
            for (int i = 0; i < 3; i++)
            {
                GuildWarPromotionItem item = rItems[i];
                if (i < roleRanks.Count)
                {
                    var vo = roleRanks[i];
                    item.labName.text = vo.name;
                    item.labHp.text = vo.score.ToString();
                    item.gameObject.SetActive(true);

                    // The personal title shows score and position only when the player is among
                    // the shown entries; otherwise it stays hidden from the start of this method.
                    if (MeVo.instance.Id == roleRanks[i].id)
                    {
                        myTitle.text = string.Format(LanguageManager.GetWord("GuildWarPromotion_100"), vo.score, vo.pos);
                        NGUITools.SetActive(myTitle, true);
                    }
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 图腾榜
        /// </summary>
        /// <param name="list"></param>
        private void DataUpdatedWarTotemRank(List<PCustomDataType.PGuildWarTotemRank> totemRanks)
        {
            for (int i = 0; i < 3; i++)
            {
                GuildWarPromotionItem item = lItems[i];
                if (i < totemRanks.Count)
                {
                    // The guild name is prefixed with its server id in brackets.
                    item.labName.text = "【S" + totemRanks[i].serverId + "】" + totemRanks[i].guildName;
                    item.labHp.text = LanguageManager.GetWord("GuildWarPromotion_200") + totemRanks[i].hp;
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// On the promotion map it opens the top view, wires the stop button, opens this view and a
        /// guild-war chat panel, then returns true. On any other map it closes this view and
        /// returns false.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsGuildPromotionMap)
            {
                battle.OpenTopView();
                SetObjects(battle._btnStop);
                OpenView();
                Singleton<ChatSmallView>.Instance.OpenView(battle.smallChatParent,ChatSmallViewType.guildWar,null);
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

        void ShowMessage(string msg)
        {
            message.text = msg;
            NGUITools.SetActive(message, true);
            closeMessageTime = Time.time + 5;
        }
    }

    /// <summary>
    /// Caches the name and hp labels of one slot object.
    /// </summary>
    public class GuildWarPromotionItem
    {
        public UILabel labName;
        public UILabel labHp;
        public GameObject gameObject;
        public GuildWarPromotionItem(GameObject itemObj)
        {
            gameObject = itemObj;
            labName = NGUITools.FindInChild<UILabel>(itemObj, "name");
            labHp = NGUITools.FindInChild<UILabel>(itemObj, "hp");
        }
    }
}
