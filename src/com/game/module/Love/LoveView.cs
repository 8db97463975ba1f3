/*
 * Hosts the love window and its tabs: marry, zone, task, record and skill. Each tab opens one
 * child view inside this window's panel. OpenView(LoveViewType, object) stores an optional
 * parameter per tab type and remembers which tab to select. HandleAfterOpenView arranges the tabs
 * for the player's love state and selects that tab, and OnStateChange closes every child view and
 * opens the one for the selected tab. Update refreshes the tabs' hhhd indicators each frame, and
 * closing or clearing the window passes through to the child views.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.Public.core;
using Com.Game.Module.Manager;
using com.game.module.test;
using Assets.Scripts.com.game.module.Love;
using com.game.module.marry;
using com.game.vo;
using com.game.module.effect;
using com.game.module.Baby;
using com.game.module.Role;

namespace com.game.module.Love
{
    public class LoveView : BaseView<LoveView>
    {
        /// <summary>
        /// This is the tab selected on the next open. OpenView overwrites it, and the parameterless
        /// OpenView never selects PersonalZone itself.
        /// </summary>
        private LoveViewType loveViewType = LoveViewType.PersonalZone;
        /// <summary>
        /// Holds one parameter per tab type. The PersonalZone entry is unboxed as a ulong role id,
        /// and the Marry entry is read as a Tuple&lt;byte, string, ulong, byte&gt;.
        /// </summary>
        private Dictionary<LoveViewType, object> dicParam = new Dictionary<LoveViewType, object>();

        private UIGrid grid;
        private UIToggle tab_marry, tab_zone, tab_task, tab_record, tab_skill;
        private UISprite hhhd_task, hhhd_intimate, hhhd_zone, hhhd_skill;
		private UIPanel panel;
        private UILabel lab_title;
        private Vector3 posTabRecord;
        private UILabel lab_marryBg, lab_marryHl;
        public Button GuideBtnTabZone;
        public override string url
        {
            get { return "UI/Love/LoveView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
		{
			panel = gameObject.GetComponent<UIPanel>();
            FindInChild<Button>("btnClose").onClick = delegate(GameObject o) { CloseView(); };
            lab_title = FindInChild<UILabel>("title");
            grid = FindInChild<UIGrid>("tabs");
            tab_marry = FindInChild<UIToggle>("tabs/tab_marry");
            lab_marryBg = FindInChild<UILabel>("tabs/tab_marry/background/label");
            lab_marryHl = FindInChild<UILabel>("tabs/tab_marry/hightlight/label");
            hhhd_intimate = FindInChild<UISprite>("tabs/tab_marry/hhhd");
            tab_zone = FindInChild<UIToggle>("tabs/tab_zone");    //PersonalZone
            // The zone tab is also exposed as a Button for other code to reference.
            GuideBtnTabZone = FindInChild<Button>("tabs/tab_zone");
            hhhd_zone = FindInChild<UISprite>("tabs/tab_zone/hhhd");
            tab_task = FindInChild<UIToggle>("tabs/tab_task");    //LoveTask
            hhhd_task = NGUITools.FindInChild<UISprite>(tab_task.gameObject, "hhhd");
            tab_record = FindInChild<UIToggle>("tabs/tab_record");  //PersonalZoneRecord
            tab_skill = FindInChild<UIToggle>("tabs/tab_skill");
            // The skill tab appears only when LoveMode reports the love skill feature as open.
            tab_skill.SetActive(Singleton<LoveMode>.Instance.isOpenLoveSkill());
            hhhd_skill = FindInChild<UISprite>("tabs/tab_skill/hhhd");
            // The record tab's original position is saved so it can be restored after being moved
            // into the hidden task tab's slot.
            posTabRecord = tab_record.transform.localPosition;

            // All five tabs share one handler, which uses UIToggle.current to tell them apart.
            tab_zone.onStateChange = tab_task.onStateChange = tab_record.onStateChange = tab_marry.onStateChange = tab_skill.onStateChange = OnStateChange;
        }

        public override void Update()
        {
            base.Update();

            NGUITools.SetActive(hhhd_task, Singleton<Baby.LoveMissionMode>.Instance.ShowTips);
            // The marry tab's indicator also requires a nonzero loveId, so it never shows while
            // the player has no partner.
            NGUITools.SetActive(hhhd_intimate, Singleton<LoveMode>.Instance.ShowRewardTips && MeVo.instance.loveId != 0);
            NGUITools.SetActive(hhhd_zone, Singleton<LoveMode>.Instance.ShowLoveHomeTips || Singleton<LoveMode>.Instance.ZoneMsgTip);
            NGUITools.SetActive(hhhd_skill, Singleton<LoveMode>.Instance.ShowSkillTip);
        }

        protected override void HandleAfterOpenView()
        {
            if (MeVo.instance.loveState == 0)
            {
                // With loveState 0 the task tab is hidden and the record tab takes its slot, so no
                // gap is left. Otherwise the saved position is restored.
                tab_task.SetActive(false);
                tab_record.transform.localPosition = tab_task.transform.localPosition;
                lab_marryHl.text = lab_marryBg.text = LanguageManager.GetWord( "LoveView_400");
            }
            else
            {
                lab_marryHl.text = lab_marryBg.text = LanguageManager.GetWord( "LoveView_500");
                tab_task.SetActive(true);
                tab_record.transform.localPosition = posTabRecord;
            }

            switch (loveViewType)
            {
                case LoveViewType.PersonalZone:
                    tab_zone.value = true;
                    // A non-null zone parameter that differs from the local player's id means
                    // another player's zone is shown. Every other tab is then hidden and the zone
                    // tab moves to the marry tab's slot.
                    if (dicParam[LoveViewType.PersonalZone] != null && MeVo.instance.Id != (ulong)dicParam[LoveViewType.PersonalZone])
                    {
                        tab_task.SetActive(false);
                        tab_record.SetActive(false);
                        tab_marry.SetActive(false);
                        tab_skill.SetActive(false);
                        tab_zone.transform.localPosition = tab_marry.transform.localPosition;
                    }
                    break;
                case LoveViewType.LoveTask:
                    tab_task.value = true;
                    break;
                case LoveViewType.PersonalZoneRecord:
                    tab_record.value = true;
                    break;
                case LoveViewType.Marry:
                case LoveViewType.IntimateReward:
                    tab_marry.value = true;
                    break;
                case LoveViewType.Skill:
                    tab_skill.value = true;
                    break;
            }

            // The grid is repositioned after all tab visibility changes so it lays out the final
            // set of active tabs.
            grid.Reposition();
        }

        private void OnStateChange(bool val)
        {
            // Deselection events are ignored, so each tab switch runs this body once, for the
            // newly selected tab.
            if (!val)
            {
                return;
            }
            // All six child views are closed before the new one opens, so only one fills the
            // shared panel.
            Singleton<Baby.LoveMissionView>.Instance.CloseView();
            Singleton<PersonalZoneView>.Instance.CloseView();
            Singleton<PersonalZoneRecordView>.Instance.CloseView();
            Singleton<LoveIntimateRewardView>.Instance.CloseView();
            Singleton<MarryProposeView>.Instance.CloseView();
            Singleton<LoveSkillView>.Instance.CloseView();


            if (UIToggle.current == tab_zone)
            {
                lab_title.text = LanguageManager.GetWord( "LoveView_100");
                onOpenPersonZone();
            }
            else if (UIToggle.current == tab_task)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_200");
                onOpenTask();
            }
            else if (UIToggle.current == tab_record)
            {
                lab_title.text = LanguageManager.GetWord("LoveView_300");
                onOpenPersonalZoneRecord();
            }
            else if (UIToggle.current == tab_marry)
            {
                // The marry tab leads to two views: a single player gets the propose view with a
                // title, and any other player gets the intimate reward view with no title.
                if (MeVo.instance.IsSingleDog)
                {
                    onOpenMarryPropose();
                    lab_title.text = LanguageManager.GetWord("LoveView_600");
                }
                else
                {
                    onOpenIntimateReward();
                    lab_title.text = string.Empty;
                }
            }
            else if (UIToggle.current == tab_skill)
            {
                lab_title.text = LanguageManager.GetWord( "LoveView_700");
                onOpenSkill();
            }
        }

        private void onOpenSkill()
        {
            Singleton<LoveSkillView>.Instance.OpenView(panel);
        }

        public void OpenView(LoveViewType viewType, object parm = null)
        {
            dicParam[viewType] = parm;
            loveViewType = viewType;
            base.OpenView();
        }

        private void onOpenMarryPropose()
        {
            // Without a stored tuple the propose view opens with the fixed defaults 1, null, 0 and
            // 0.
            if (dicParam.ContainsKey(LoveViewType.Marry) && dicParam[LoveViewType.Marry] != null)
            {
                var tuple = dicParam[LoveViewType.Marry] as Tuple<byte, string, ulong, byte>;
                Singleton<MarryProposeView>.Instance.OpenView(tuple.item1, tuple.item2, tuple.item3, tuple.item4, panel);
            }
            else
            {
                Singleton<MarryProposeView>.Instance.OpenView(1, null, 0, 0, panel);
            }
        }

        private void onOpenIntimateReward()
        {
            Singleton<LoveIntimateRewardView>.Instance.OpenView(panel);
        }

        private void onOpenPersonZone()
        {
            if (dicParam.ContainsKey(LoveViewType.PersonalZone) && dicParam[LoveViewType.PersonalZone] != null)
            {
                // The stored parameter must be a boxed ulong, or this unboxing throws.
                Singleton<PersonalZoneView>.Instance.OpenView(panel, (ulong)dicParam[LoveViewType.PersonalZone]);
            }
            else
            {
                Singleton<PersonalZoneView>.Instance.OpenView(panel);
            }
        }

        private void onOpenTask()
        {
            Singleton<LoveMissionView>.Instance.OpenView(panel);
        }

        private void onOpenPersonalZoneRecord()
        {
            Singleton<PersonalZoneRecordView>.Instance.OpenView(panel);
        }

        public override void OpenView()
        {
            // Without an explicit tab the window opens on Marry for a single player and on
            // IntimateReward otherwise. Either way the parameter is null. The call reaches
            // base.OpenView rather than this override, so it does not recurse.
            if (MeVo.instance.IsSingleDog)
            {
                OpenView(LoveViewType.Marry, null);
            }
            else
            {
                OpenView(LoveViewType.IntimateReward, null);
            }
        }

        /// <summary>
        /// Every child view is closed with the window, because each one lives inside this window's
        /// panel.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            Singleton<LoveMissionView>.Instance.CloseView();
            Singleton<PersonalZoneView>.Instance.CloseView();
            Singleton<PersonalZoneRecordView>.Instance.CloseView();
            Singleton<LoveIntimateRewardView>.Instance.CloseView();
            Singleton<MarryProposeView>.Instance.CloseView();
            Singleton<LoveSkillView>.Instance.CloseView();
        }

        public override void Clear()
        {
            Singleton<PersonalZoneView>.Instance.Clear();
            Singleton<LoveMissionView>.Instance.Clear();
            Singleton<LoveIntimateRewardView>.Instance.Clear();
            Singleton<MarryProposeView>.Instance.Clear();
            Singleton<LoveSkillView>.Instance.Clear();
            // Stored tab parameters are dropped, so a later open without parameters finds no
            // leftover role id or tuple.
            dicParam.Clear();
            base.Clear();
        }
    }
}
