/*
 * Shows one recharge or spending activity, chosen by id from InvestPlanMode.ActivitiesData.
 * OpenView(id) stores the id and either opens the view or reruns HandleAfterOpenView. That method
 * fills the time, description, value and go-to button by activity type, and builds one
 * ActivitiesItem per data entry in a recycled grid. The rows are kept in items, keyed by their
 * index, so that DataUpdated can find the claimed row when InvestPlanMode reports a reward and
 * call its RewardOk.
 */
using System;
using System.Collections.Generic;
using PCustomDataType;
using com.game.utils;
using com.game.module.test;
using com.game.module.Mall;
using com.game.consts;
using UnityEngine;

namespace com.game.module.InvestPlan
{
	public class ActivitiesView : BaseView<ActivitiesView>
    {
    
		/// <summary>
		/// Set by OpenView(ushort) before the content is built; HandleAfterOpenView looks up the
		/// activity with this id.
		/// </summary>
		ushort activitiesId;

		PPayActivityInfo activityInfo;

		UILabel labDesc;
		UILabel labTime;
		UILabel labValue;

		Button btnGoTo;
		UIGrid grid;
		GameObject itemMode;


		/// <summary>
		/// Rows of the current activity keyed by PPayData.index, rebuilt on every refresh.
		/// </summary>
		Dictionary<byte, ActivitiesItem> items;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            // The view is kept, so grid children and the items map outlive a close and are reused
            // or cleared in HandleAfterOpenView.
            get { return false; }
        }

        protected override void Init()
        {
            items = new Dictionary<byte, ActivitiesItem>();
            labDesc = this.FindInChild<UILabel>("info");
			labTime = this.FindInChild<UILabel>("time");
			labValue = this.FindInChild<UILabel>("value");
			btnGoTo = this.FindInChild<Button>("btn_go");
			grid = this.FindInChild<UIGrid>("items/grid");
            // After each Reposition the scroll view is reset.
            grid.onReposition=this.FindInChild<UIScrollView>("items").ResetPosition;
			// The first grid child is the template for added rows and is itself reused as row 0.
			itemMode = FindChild("items/grid/0");
        }

        protected override void HandleAfterOpenView()
        {

			// Clearing first is needed because the same view is refilled on each open, and
			// Dictionary.Add below throws on a key left from the last fill.
			items.Clear();
			// The loop keeps the first activity whose id matches.
			foreach(PPayActivityInfo data in Singleton<InvestPlanMode>.Instance.ActivitiesData)
				if(data.id==activitiesId)
				{
					activityInfo=data;
					break;
				}

			// Both times being 0 means no time range, and a fixed word is shown after the label.
			if(activityInfo.startTime==0 && activityInfo.endTime==0)
			{
				labTime.text=LanguageManager.GetWord("ActivitiesView_100")+LanguageManager.GetWord("ActivitiesView_1400");
			}
			else
			{
				labTime.text=LanguageManager.GetWord("ActivitiesView_100")+
					TimeUtil.GetTimemmddHhmm(activityInfo.startTime)+"—"+
					TimeUtil.GetTimemmddHhmm(activityInfo.endTime);
			}
            // 台湾审核
		    if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
		    {
                labDesc.text = activityInfo.desc;
                if (activityInfo.desc.IndexOf("VIP")!=-1)
                {
                    labDesc.SetActive(false);
                }
                else
                {
                    labDesc.SetActive(true);
                }
            }
		    else
		    {
                labDesc.SetActive(true);
		        labDesc.text = activityInfo.desc;
            }
		    

            string _value = StringUtils.GetUlongToString(activityInfo.value);
			// type is cast to ActivitiesType, so its numbers must match the enum below; a value
			// outside the enum matches no case and leaves the value label and button as an earlier
			// fill set them.
			switch ((ActivitiesType)activityInfo.type)
			{
				case ActivitiesType.DanBiChongZhi:
				case ActivitiesType.MeiRiDanBiChongZhi:
					// Single-recharge types show no summary value.
					labValue.text = null;
					btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_200");
                    btnGoTo.onClick = delegate
                    {
                        Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                    };
					break;
				case ActivitiesType.LeiJiChongZhi:
					labValue.text = LanguageManager.GetWord("ActivitiesView_300")+_value;
					btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_400");
					btnGoTo.onClick=delegate 
					{
						Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
					};
					break;
				case ActivitiesType.LeiJiXiaoFei:
					labValue.text = LanguageManager.GetWord("ActivitiesView_500")+_value;
					btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_600");
					btnGoTo.onClick=delegate 
					{
						// Spending types send the player to the recommended shop page, while the
						// recharge types open the pay page of the mall.
						Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, (StoreShopConst.StoreType)(byte)StoreCategory.Recommend);
					};
					break;
				case ActivitiesType.MeiRiLeiJiXiaoFei:
					labValue.text = LanguageManager.GetWord("ActivitiesView_700")+_value;
					btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_800");
					btnGoTo.onClick=delegate 
					{
						Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item, (StoreShopConst.StoreType)(byte)StoreCategory.Recommend);
					};

					break;
				case ActivitiesType.MeiRiLeiJiChongZhi:
					labValue.text = LanguageManager.GetWord("ActivitiesView_900")+_value;
					btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1000");
					btnGoTo.onClick=delegate 
					{
						Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
					};
					break;
				case ActivitiesType.LianXuChongZhi:
					labValue.text = LanguageManager.GetWord("ActivitiesView_1100")+_value+ LanguageManager.GetWord("ActivitiesView_1200");
					btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1300");
					btnGoTo.onClick=delegate 
					{
						Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
					};
					break;
          case ActivitiesType.DanBiChongZhiChongFu:
            labValue.text = string.Empty;
            btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1500");
            btnGoTo.onClick = delegate
            {
              Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
            };
            break;
          case ActivitiesType.MeiRiDanBiChongZhiChongFu:
            labValue.text = string.Empty;
            btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1600");
            btnGoTo.onClick = delegate
            {
              Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
            };
            break;
			}

			// Walks over both the data and the existing children so surplus rows can be hidden.
			// For 5 entries and 3 children, children 0 to 2 are reused and 3 and 4 are added; for
			// 2 entries and 3 children, child 2 is hidden.
			int max=Math.Max(activityInfo.data.Count,grid.transform.childCount);
			for(int i=0;i<max;i++)
			{
				if(i>=activityInfo.data.Count)
				{
					// Relies on every grid child being named by its index, which the naming step
					// below keeps true.
					grid.transform.Find(i.ToString()).gameObject.SetActive(false);
					continue;
				}

				Transform child=grid.transform.Find(i.ToString());
				if(child ==null)
				{
					// A missing row is cloned from the template row.
					child =grid.gameObject.AddChild(itemMode).transform;
				}

				child.name=i.ToString();
				child.gameObject.SetActive(true);
                // Each entry's index must be unique within the activity, since Add throws on a
                // duplicate key.
                items.Add(activityInfo.data[i].index, new ActivitiesItem(child.gameObject, activityInfo.data[i], (ActivitiesType)activityInfo.type, activityInfo.id));
			}

			// Lays out the rows, which then triggers the scroll reset set in Init.
			grid.Reposition();
    	}
		
        protected override void  HandleBeforeCloseView()
        {
        }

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
            // Only reward results for this activity and for a row that is currently built are
            // applied.
            if (code == Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD)
            {
                if (activitiesId == Singleton<InvestPlanMode>.Instance.RewardId && items.ContainsKey(Singleton<InvestPlanMode>.Instance.RewardIndex))
                {
                    items[Singleton<InvestPlanMode>.Instance.RewardIndex].RewardOk();
                }
            }
        }

        public void OpenView(ushort id)
        {
            activitiesId = id;
            // When already open, only the content is rebuilt for the new id.
            if (!IsOpened)
            {
                OpenView();
            }
            else
            {
                HandleAfterOpenView();
            }
        }

        /// <summary>
        /// Values are matched against the type number in PPayActivityInfo; 8 and 9 are the
        /// repeatable single-recharge kinds, which ActivitiesItem and the switch above handle apart
        /// from the rest.
        /// </summary>
        public enum ActivitiesType : int
        {
            LeiJiChongZhi = 1,//累积充值
            DanBiChongZhi = 2,//单笔充值
            LeiJiXiaoFei = 3,//累积消费
            MeiRiLeiJiXiaoFei = 4,//每日累积消费
            MeiRiLeiJiChongZhi = 5,//每日累积充值
            LianXuChongZhi=6,//连续充值
            MeiRiDanBiChongZhi=7,//每日单笔充值

          DanBiChongZhiChongFu = 8,//单笔充值可重复
          MeiRiDanBiChongZhiChongFu = 9,//每日单笔充值可重复
        }
    }
}
