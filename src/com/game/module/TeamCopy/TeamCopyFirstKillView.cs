/*
 * Shows the first-kill popup for a team dungeon. Callers pass the server reply to OpenView(msg),
 * which stores it and sorts its killers by fight before the base OpenView runs.
 * HandleAfterOpenView then reads that stored message, so the overload taking a message has to be
 * used. If the dungeon has killers, up to three are shown with head, level, name and fight, along
 * with the kill time; otherwise the dungeon's first-kill rewards are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using Proto;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.RoleReborn;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyFirstKillView : BaseView<TeamCopyFirstKillView>
    {
        private UILabel labTime;
        private UILabel labTitle;
        private List<GameObject> kills;
        private TeamDungeonFirstKillerMsg_49_11 message;
        private GameObject has;
        private GameObject none;
        private List<ItemContainer> rewards;

        public override string url
        {
            get
            {
                return "UI/TeamCopy/TeamCopyFirstKillView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override Boolean isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            kills = new List<GameObject>();
            // Each killer row's head sprite is pointed at the CommonIcon atlas once here, so later
            // only spriteName needs to be set.
            for (int i = 1; i <= 3; ++i)
            { 
              GameObject kill = FindChild("has/item" + i);
              UISprite head = NGUITools.FindInChild<UISprite>(kill, "juese/head");
              head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
              kills.Add(kill);
            }
            // Clicking the mask behind the popup closes it, the same as the close button.
            this.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject go) {
                CloseView();
            };
            labTime = this.FindInChild<UILabel>("has/killtime");
            labTitle = this.FindInChild<UILabel>("title");
            this.FindInChild<UIWidgetContainer>("btn_close").onClick = delegate(GameObject go) { 
                CloseView();
            };
            has = FindChild("has");
            none = FindChild("none");
            rewards = new List<ItemContainer>();
            for (var i = 1; i <= 3;i++)
            {
                GameObject item = NGUITools.FindChild(gameObject, "none/item"+i);
                ItemContainer con = NGUITools.AddMissingComponent<ItemContainer>(item);
                con.initContainer();
                con.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                rewards.Add(con);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The map name titles the popup in both branches below.
            SysMapVo mapvo = com.game.manager.BaseDataMgr.instance.GetDataById<SysMapVo>(message.mapId);
            labTitle.text = mapvo.name;
            // A null or empty killer list falls through to the reward panel.
            if (message.killerList != null && message.killerList.Count > 0)
            {
                has.SetActive(true);
                none.SetActive(false);
                labTime.text = LanguageManager.GetWord("TeamCopyFirstKillView_100") + com.game.utils.TimeUtil.GetTimeYyyymmdd2(message.unixtime);
                // Killers beyond three are not shown; with two killers, rows 0 and 1 are filled
                // and row 2 is hidden.
                for (int i = 0; i < kills.Count; ++i)
                {
                    if (message.killerList.Count > i)
                    {
                        kills[i].SetActive(true);
                        NGUITools.FindInChild<UISprite>(kills[i], "juese/head").spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(message.killerList[i].job);
                        Singleton<RoleRebornControl>.Instance.setLvView(message.killerList[i].lvl,NGUITools.FindChild(kills[i], "juese"),"[4e321e]");
                        NGUITools.FindInChild<UILabel>(kills[i],"name").text = message.killerList[i].name;
                        NGUITools.FindInChild<UILabel>(kills[i], "fight").text = LanguageManager.GetWord("TeamCopyFirstKillView_200") + message.killerList[i].fight;
                    }
                    else
                    {
                        kills[i].SetActive(false);
                    }
                }
            }
            else
            {
                has.SetActive(false);
                none.SetActive(true);
                var VO = com.game.manager.BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(message.mapId);
                // first_reward is read as flat pairs of item id then count, and Length / 2 gives
                // the number of whole pairs. E.g. 5 ints give 2 pairs, so the third slot is hidden
                // and the trailing int is ignored; pair i sits at indexes i*2 and i*2+1.
                int[] show = com.game.utils.StringUtils.GetArrayStringToInt(VO.first_reward);
                for (int i = 0; i < rewards.Count; i++)
                {
                    if (show.Length / 2 > i)
                    {
                        rewards[i].SetActive(true);
                        Singleton<ItemManager>.Instance.InitItem(rewards[i], (UInt32)show[i * 2]);

                        rewards[i].setGoods((UInt32)show[i * 2], 0, true);
                        rewards[i].setItemCount((UInt32)show[i * 2 + 1]);
                    }
                    else
                    {
                        rewards[i].SetActive(false);
                    }
                }
            }
        }

        public void OpenView(TeamDungeonFirstKillerMsg_49_11 msg)
        {
            message = msg;
            message.killerList.Sort(new Comparison<PFirstKiller>(SortKillList));
            OpenView();
        }

        /// <summary>
        /// Orders killers by fight, highest first: fights 800, 1200 and 950 become 1200, 950, 800.
        /// </summary>
        public int SortKillList(PFirstKiller x, PFirstKiller y)
        {
            if (x.fight > y.fight)
            {
                return -1;
            }
            else if (x.fight < y.fight)
            {
                return 1;
            }
            else
                return 0;
        }

    }
}
