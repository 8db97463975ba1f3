/*
 * Shows the match-up before a pet battle, along with a countdown. updateMatchInfo reads
 * TrumpFightMode.matchInfo and sends each entry to the local or the enemy side by comparing roleId
 * with MeVo.instance.Id. It fills three pet slots plus the head, level and name, then starts the
 * countdown from match.time. The countdown runs through vp_Timer callbacks that show "ds_" plus
 * the remaining seconds and decrement the shared time field; OnRemove cancels them.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using com.game.data;
using com.game.vo;
using Com.Game.Module.Trump;
using Com.Game.Module.Manager;
using com.game.manager;
using com.game.module.test;
using com.game.module.main;
using com.game.module.RoleReborn;

namespace Com.Game.Module.TrumpFight
{
    /**卡牌对战匹配面板*/
    class TrumpMatchPanel : SimpleView
    {
        private List<GameObject> myTrumps;
        private List<GameObject> enemyTrumps;
        /// <summary>
        /// Seconds left, set from match.time and decremented by each timer callback.
        /// </summary>
        private int time;
        private UISprite timeImg;
        private GameObject dragObj;
        private GameObject targetObj;
        private bool isChanged;
        private Button btn;

        private HeadSpriteIcon myHead;
        private HeadSpriteIcon enemyHead;

        private UILabel myLv;
        private UILabel myName;
        private UILabel enemyLv;
        private UILabel enemyName;

        protected override void Init()
        {
            timeImg = FindInChild<UISprite>("time");
            myTrumps = new List<GameObject>();
            enemyTrumps = new List<GameObject>();
            // Index 0..2 maps to the children trump1..trump3 on each side.
            for (int i = 1; i <= 3; i++)
            {
                myTrumps.Add(FindChild("item1/trump" + i));
                enemyTrumps.Add(FindChild("item2/trump" + i));
            }
            // The countdown sprite stays hidden until updateTime runs.
            NGUITools.SetActive(timeImg, false);

            myHead = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("item1/head/RoleAvatarImg"));
            enemyHead = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("item2/head/RoleAvatarImg"));

            myLv = FindInChild<UILabel>("item1/head/lv");
            myName = FindInChild<UILabel>("item1/head/name");
            enemyLv = FindInChild<UILabel>("item2/head/lv");
            enemyName = FindInChild<UILabel>("item2/head/name");
        }

        public void updateMatchInfo()
        {
            PetBattleMatchInfoMsg_105_6 match = Singleton<TrumpFightMode>.Instance.matchInfo;
            foreach (PCustomDataType.PPetBattleMatch p in match.list)
            {
                List<GameObject> trumps1 = null;
                // Any entry whose roleId is not the local player's goes to the enemy side.
                if (MeVo.instance.Id == p.roleId)
                {
                    trumps1 = myTrumps;
                }
                else
                {
                    trumps1 = enemyTrumps;
                }
                for (int i = 0; i < 3; i++)
                {
                    // petArray holds pairs of pet id then quality: slot 0 uses elements 0 and 1,
                    // slot 1 uses 2 and 3, and slot 2 uses 4 and 5.
                    SetTrumpInfo(p.petArray[i * 2], p.petArray[i * 2 + 1], trumps1[i]);
                }

                if (MeVo.instance.Id == p.roleId)
                {
                    myHead.SetInfo(
                        p.roleId,
                        p.job,
                        p.customIcon);
                    // The level text comes from RoleRebornMode.GetRebornAndLv for the entry's lvl.
                    myLv.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(p.lvl);
                    myName.text = p.name;
                }
                else
                {
                    enemyHead.SetInfo(
                        p.roleId,
                        p.job,
                        p.customIcon);
                    enemyLv.text = Singleton<RoleRebornMode>.Instance.GetRebornAndLv(p.lvl);
                    enemyName.text = p.name;
                }
            }

            time = match.time;
            updateTime(time);
        }

        protected override void OnRemove()
        {
            // Stops the countdown callbacks so none run after the panel is removed.
            vp_Timer.CancelAll("TrumpMathcPanelUpdateTimeImg");
        }

        private void updateTime(int time)
        {
            // Any running countdown is cancelled first, so calling updateMatchInfo again restarts
            // the timers rather than stacking them.
            vp_Timer.CancelAll("TrumpMathcPanelUpdateTimeImg");
            NGUITools.SetActive(timeImg, true);
            if (time > 0)
            {
                timeImg.spriteName = "ds_" + time;
                // Shows the starting value at once, then schedules the callback after one second,
                // passing time and 1 as the iteration and interval arguments.
                vp_Timer.In(1, TrumpMathcPanelUpdateTimeImg, time, 1);
            }
            else
            {
                NGUITools.SetActive(timeImg, false);
            }
        }

        private void TrumpMathcPanelUpdateTimeImg()
        {
            // At 0 the callback cancels its own timer and hides the sprite; otherwise it shows the
            // current value and then counts down by one.
            if (time <= 0)
            {
                vp_Timer.CancelAll("TrumpMathcPanelUpdateTimeImg");
                NGUITools.SetActive(timeImg, false);
                return;
            }
            timeImg.spriteName = "ds_" + time;
            time--;
        }

        private void SetTrumpInfo(uint id, uint quality, GameObject go)
        {
            // id is looked up as a SysTrumpVo. quality selects the border through
            // TrumpLogic.GetTrumpColorBorder, and the icon id, as a string, supplies both the
            // atlas and the sprite name.
            SysTrumpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(id);
            UISprite ic = NGUITools.FindInChild<UISprite>(go, "icon");
            UISprite pz = NGUITools.FindInChild<UISprite>(go, "pzk");
            pz.spriteName = TrumpLogic.GetTrumpColorBorder((int)quality);
            ic.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(vo.icon.ToString());
            ic.spriteName = vo.icon.ToString();
        }
    }
}
