/*
 * Shows one daily-goal entry as a card with a name, a description, one reward item and a claim
 * button; the entry is defaultPlanId, which OpenView(id) can replace. UpdateView reads the
 * SysDailyGoalVo config and the player's PDailyGoal record from DailyGoalMode. It then sets the
 * label, visibility and onClick of the button according to the record's state. DailyGoalMode's
 * UPDATE_INFO and UPDATE_DG codes redraw the card, and UPDATE_DG also pushes the reward into the
 * new-items alert.
 */
using com.game.data;
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.test;
using com.game.utils;
using Proto;
using UnityEngine;
using com.game.consts;
using com.game.module.Mall;
using com.game.module.Activity;
using com.game.module.Bag;
using System;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;

namespace com.game.module.InvestPlan
{
    class MouthCardView : BaseView<MouthCardView>
    {
        private UILabel lblName;
        private UILabel lblDes;

        private Button btnGet;
        private UISprite hasGet;
        private ItemContainer rewardContainer;
        /// <summary>
        /// Config id of the daily goal. It is also cast to byte when querying DailyGoalMode, so
        /// only values up to 255 map to the same record.
        /// </summary>
        private uint defaultPlanId = 17;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            lblName= FindInChild<UILabel>("head/name");
            lblDes = FindInChild<UILabel>("head/info");
            btnGet = FindInChild<Button>("item/btn_quxiao");
            hasGet = FindInChild<UISprite>("item/hasget");
            // The container is added if it is missing and shows the empty icon until UpdateView
            // sets the goods.
            rewardContainer = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item/reward"));
            rewardContainer.initContainer();
            Singleton<ItemManager>.Instance.InitItem(rewardContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
        }

        protected override void HandleAfterOpenView()
        {
            UpdateView();
        }

        public void OpenView(uint id)
        {
            defaultPlanId = id;
            base.OpenView();
        }

        private void onBuyClicked(GameObject go)
        {
           
        }

        public override void RegisterUpdateHandler()
        {
            DailyGoalMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            DailyGoalMode.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView() { }

        public override void DataUpdated(object sender, int code)
        {
            if (code == DailyGoalMode.UPDATE_INFO || code == DailyGoalMode.UPDATE_DG)
            {
                UpdateView();
                if (code == DailyGoalMode.UPDATE_DG)
                {
                    SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
                    // The alert fires only when the config row exists and its item_reward string
                    // is longer than two characters; DailyGoalObj.getReward supplies the id and
                    // count shown.
                    if (vo != null && vo.item_reward.Length > 2)
                    {
                        uint getId = 0;
                        uint getNum = 0;
                        DailyGoalObj.getReward(defaultPlanId, out getId, out getNum);
                        Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(getId, getNum);
                        Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                    }
                }
            }
        }

        private void UpdateView()
        {
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDataById<SysDailyGoalVo>(defaultPlanId);
            if (vo == null)
            {
                return;
            }
            lblName.text = vo.name;
            // In TW_CHECK mode the description is clipped to one line and hidden entirely when it
            // contains "VIP".
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                lblDes.maxLineCount = 1;
                lblDes.text = vo.desc;
                if (vo.desc.IndexOf("VIP") != -1)
                {
                    NGUITools.SetActive(lblDes, false);
                }
                else
                {
                    NGUITools.SetActive(lblDes, true);
                }
            }
            else
            {
                NGUITools.SetActive(lblDes, true);
                lblDes.text = vo.desc;
            }
            rewardContainer.SetActive(true);
            rewardContainer.setTipsActive(true);
            // reward[0] is used as the goods id and reward[1] as the count, so item_reward must
            // parse to at least two numbers.
            int[] reward = StringUtils.GetStringToInt(vo.item_reward);
            rewardContainer.setGoods((uint)reward[0]);
            rewardContainer.updateGoodsSprite();
            rewardContainer.setItemCount((uint)reward[1], true, false);
            PCustomDataType.PDailyGoal pd = DailyGoalMode.Instance.GetPDailyGoal((byte)defaultPlanId);
		    // The button is first reset to its default label, shown and enabled, with the received
		    // marker hidden. With no PDailyGoal record it stays this way and keeps its previous
		    // onClick.
		    btnGet.label.text = LanguageManager.GetWord("MouthCardView_100");
		    btnGet.SetActive(true);
		    NGUITools.SetButtonEnabled(btnGet, true);
		    NGUITools.SetActive(hasGet, false);
		    if (pd != null){
			    // State 0: ids 17 and 18 get their own labels. The handler is cleared before the
			    // guide handler is attached, so repeated refreshes don't stack handlers, and a
			    // click opens the goal's direction through UIGuideConst.
			    if(pd.state==0){
				    if(defaultPlanId == 17){
					    btnGet.label.text = LanguageManager.GetWord("MouthCardView_200");
					    btnGet.onClick = null;
				    }else if(defaultPlanId == 18){
					    btnGet.label.text = LanguageManager.GetWord("MouthCardView_300");
				    }
				    btnGet.onClick = null;
				    btnGet.onClick += delegate (GameObject go) {
                        UIGuideConst.openByUIGuideID(vo.direction);
				    };
			        lblName.text = vo.name;
			    }else if(pd.state==1){
					// State 1: plain assignment replaces any earlier handler. A click shows the
					// waiting view over the button and asks DailyGoalMode for the reward.
					btnGet.onClick = delegate (GameObject obj) {
						Singleton<WaitingView>.Instance.DelayOpenView (new Button[]{btnGet});
						DailyGoalMode.Instance.GetReward ((byte)vo.id);
					};
			    }else{
				    // Any other state: the received marker replaces the button, which is hidden
				    // and loses its handler.
				    NGUITools.SetActive(hasGet, true);
				    btnGet.SetActive(false);
				    btnGet.onClick = null;
			    }
			    // For id 17 in any state except 0, the name gets MallMode's remaining-day count
			    // appended through a format string.
			    if(pd.state !=0 && defaultPlanId == 17){
					lblName.text = vo.name + string.Format (LanguageManager.GetWord("MouthCardView_400"),MallMode.Instance.mouthCardLeftDay);
			    }
		    }
        }
    }
}
