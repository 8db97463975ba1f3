/*
 * Shows one gift activity chosen by id. OpenView(id) stores the id, and after the view opens it
 * finds the matching PSuperGift in InvestPlanMode.HaoliInfo, fills the description and time
 * labels, and binds one HaoliItem row per gift. Rows are cloned from the grid's first child and
 * kept across openings because the view is not destroyed; rows that are not needed are hidden.
 * While registered, it listens to InvestPlanMode.dataUpdated and refreshes the single row named by
 * a reward confirmation.
 */
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using Proto;

namespace com.game.module.InvestPlan
{
    public class HaoliView : BaseView<HaoliView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
               
            {
                return false;
            }
        }

        /// <summary>
        /// Set by OpenView(ushort) before the base OpenView runs, so HandleAfterOpenView can look
        /// the activity up.
        /// </summary>
        private ushort activitiesId;

        UILabel labDesc;
        UILabel labTime;


        UIGrid grid;
        GameObject itemMode;
        List<HaoliItem> haoliItems;

        /// <summary>
        /// Public because every HaoliItem reads the buy type, id and names from here.
        /// </summary>
        public PSuperGift activityInfo;
        public string[] activityNames;
        /// <summary>
        /// Separator for subdesc. RemoveEmptyEntries turns "a||b" into two names, so gift index 2
        /// gets "b".
        /// </summary>
        private char[] spl = new char[] { '|' };

        protected override void Init()
        {
            labDesc = FindInChild<UILabel>("info");
            labTime = FindInChild<UILabel>("time");
            grid = FindInChild<UIGrid>("items/grid");
            itemMode = FindChild("items/grid/0");
            // After every grid Reposition, the scroll view's ResetPosition runs, so the list
            // scrolls back to its start whenever rows change.
            grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
        }

        protected override void HandleAfterOpenView()
        {
            // The first activity with a matching id wins. activityInfo is not cleared first, so
            // when nothing matches, the activity from an earlier opening stays, and the return
            // below happens only if none was ever found.
            foreach (var activity in Singleton<InvestPlanMode>.Instance.HaoliInfo)
            {
                if (activity.id == activitiesId)
                {
                    activityInfo = activity;
                    activityNames = activityInfo.subdesc.Split(spl, System.StringSplitOptions.RemoveEmptyEntries);
                    break;
                }
            }
            if (activityInfo == null)
            {
                return;
            }
			// In TW_CHECK mode, the description is hidden when its text contains "VIP"; in every
			// other mode it is always shown.
			if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
				 labDesc.text = activityInfo.desc;
				if (activityInfo.desc.IndexOf("VIP") != -1)
				{
					NGUITools.SetActive(labDesc, false);
				}
				else
				{
					NGUITools.SetActive(labDesc, true);
				}
			}
			else
			{
				NGUITools.SetActive(labDesc, true);
				labDesc.text = activityInfo.desc;
			}
            // The prefix word is followed by the start and end times, each formatted by
            // GetTimemmddHhmm and joined by a dash.
            labTime.text = LanguageManager.GetWord("HaoliView_100") + activityInfo.startTime.GetTimemmddHhmm() + "—" + activityInfo.endTime.GetTimemmddHhmm();
            UpdateHaoliItems();
        }

        void UpdateHaoliItems()
        {
            // On the first call, the scene's template object itself becomes row 0, so the template
            // is a visible row and not a hidden prototype.
            if (haoliItems == null)
            {
                haoliItems = new List<HaoliItem>();
                HaoliItem templateItem = new HaoliItem(itemMode);
                haoliItems.Add(templateItem);
            }
            int haveCount = haoliItems.Count;
            int needCount = activityInfo.data.Count;

            // Rows are only ever added, never destroyed, e.g. with 1 row and 4 gifts, 3 clones are
            // made.
            for (int i = 0; i < needCount - haveCount; i++)
            {
                // Each clone takes the template's name, parent, reset transform and NGUI layer, so
                // the grid lays it out like the template.
                GameObject copyMode = GameObject.Instantiate(itemMode) as GameObject;
                HaoliItem haoli = new HaoliItem(copyMode);
                copyMode.gameObject.name = itemMode.gameObject.name;
                copyMode.transform.parent = itemMode.transform.parent;
                copyMode.transform.localPosition = Vector3.zero;
                copyMode.transform.localRotation = Quaternion.identity;
                copyMode.transform.localScale = Vector3.one;
                NGUITools.SetLayer(copyMode, LayerMask.NameToLayer("NGUI"));

                haoliItems.Add(haoli);
            }
            for (int i = 0; i < haoliItems.Count; i++)
            {
                // Rows past the gift count are hidden, e.g. 5 rows and 3 gifts hide rows 3 and 4.
                if (i < needCount)
                {
                    haoliItems[i].SetData(activityInfo.data[i]);
                }
                else
                {
                    haoliItems[i].item.SetActive(false);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Paired with CancelUpdateHandler so the view only reacts to mode changes while the
        /// handler is registered.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // The update is acted on only for a reward code whose activity type and id match the
            // ones this view shows.
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD && activityInfo.type == Singleton<InvestPlanMode>.Instance.RewardHaoliType && activitiesId == Singleton<InvestPlanMode>.Instance.RewardHaoliId)
            {
                for (int i = 0; i < haoliItems.Count; i++)
                {
                    // Only active rows are checked, so hidden leftover rows with old giftData are
                    // skipped, and the loop stops at the first match.
                    if (haoliItems[i].item.activeSelf && haoliItems[i].giftData.index == Singleton<InvestPlanMode>.Instance.RewardHaoliIndex)
                    {
                        // The row is redrawn from its own stored record, so changes InvestPlanMode
                        // made to that record become visible.
                        haoliItems[i].SetData(haoliItems[i].giftData);

                        if (Singleton<InvestPlanMode>.Instance.IsRewardMode)
                        {
                            haoliItems[i].RewardOk();

                        }
                        break;
                    }
                }
            }
        }

        public void OpenView(ushort id)
        {
            activitiesId = id;
            OpenView();
        }
    }

}
