/*
 * One row of the investment plan list. Init takes the row object, hides it and finds its widgets
 * and reward slot. SePlanInfo fills the row from a PlanVo and shows it, and a click requests that
 * plan's reward through InvestPlanControl. SeDailyGoalInfo reuses the same row to show only a
 * daily goal's reward from config. The row reads hasBuy from the InvestPlanView singleton and sets
 * getingReward on it.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.Public.Message;

namespace com.game.module.InvestPlan
{
    public class InvestPlanItem
    {

        /// <summary>
        /// Root of the row; it stays hidden from Init until SePlanInfo shows it.
        /// </summary>
        public GameObject guildGameObejct;
        public PlanVo planInfo;
        UILabel labCondition;
        UILabel labInfo;
        Button btnGet;
        UISprite hasGet;
        ItemContainer rewardContainer;

        public InvestPlanItem()
        {
        }

        /// <summary>
        /// Must run before SePlanInfo or SeDailyGoalInfo, because both use the widgets found here.
        /// </summary>
        public void Init(GameObject itemObj)
        {
            guildGameObejct = itemObj;
            guildGameObejct.SetActive(false);
            initView();
        }

        void initView()
        {
            btnGet = NGUITools.FindInChild<Button>(guildGameObejct, "btn_quxiao");
            labCondition = NGUITools.FindInChild<UILabel>(guildGameObejct, "condition");
            labInfo = NGUITools.FindInChild<UILabel>(guildGameObejct, "info");
            hasGet = NGUITools.FindInChild<UISprite>(guildGameObejct, "hasget");
            GameObject rewardObj = NGUITools.FindChild(guildGameObejct, "reward");
            rewardContainer = NGUITools.AddMissingComponent<ItemContainer>(rewardObj);
            rewardContainer.initContainer();
            // The reward slot starts with the empty icon until a plan or goal fills it.
            Singleton<ItemManager>.Instance.InitItem(rewardContainer, Singleton<ItemManager>.Instance.EMPTY_ICON, com.game.consts.ItemType.BaseGoods);
        }

        public void SePlanInfo(PlanVo planInfo)
        {
            this.planInfo = planInfo;
            string tmpColor = "";
            // The progress suffix appears only once the plan is bought and progress is below
            // need[1], so need must have at least two entries, e.g. plan 3 and need[1] 10 give
            // "(3/10)" inside color tags, where "[-]" ends the color.
            if (Singleton<InvestPlanView>.Instance.hasBuy && planInfo.plan < planInfo.need[1])
            {
                string progressText = "(" + planInfo.plan + "/" + planInfo.need[1] + ")";
                string strColor = planInfo.plan >= planInfo.need[1] ? "[279800]" : "[FED600]";
                tmpColor = strColor + progressText + "[-]";
            }
            labCondition.text = planInfo.des_b + tmpColor;
            labInfo.text = planInfo.des_a;

            // hasGet 0 shows neither the button nor the marker, 1 shows the claim button, and any
            // other value shows the claimed marker.
            switch (planInfo.hasGet)
            {
                case 0:
                    hasGet.SetActive(false);
                    btnGet.SetActive(false);
                    break;
                case 1:
                    hasGet.SetActive(false);
                    btnGet.label.text = LanguageManager.GetWord("InvestPlanItem_400");
                    btnGet.SetActive(true);
                    break;
                default:
                    btnGet.SetActive(false);
                    hasGet.SetActive(true);
                    break;
            }

            rewardContainer.SetActive(true);
            rewardContainer.setTipsActive(true);
            rewardContainer.setGoods(planInfo.rewardId, 0, true);
            rewardContainer.updateGoodsSprite();
            rewardContainer.setItemCount(planInfo.num, true, false);
            guildGameObejct.SetActive(true);
            // The handler is reassigned on every call; it reads planInfo, which this method has
            // just set.
            btnGet.onClick = GetOnClick;
        }

        void GetOnClick(GameObject go)
        {
            // Sends the plan id; Fun_29_13 closes the waiting view, and getingReward tells
            // InvestPlanView a claim is in progress.
            Singleton<InvestPlanControl>.Instance.GetInvestPlanReward(planInfo.planId);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btnGet });
            Singleton<InvestPlanView>.Instance.getingReward = true;

        }

        public void SeDailyGoalInfo(uint id)
        {
            // item_reward is parsed into ints, and at least two are needed: the first is used as
            // the goods id.
            SysDailyGoalVo vo = BaseDataMgr.instance.GetDailyGoalVo(id);


            rewardContainer.SetActive(true);
            rewardContainer.setTipsActive(true);
            int[] itemIDArr = StringUtils.GetStringToInt(vo.item_reward);
            rewardContainer.setGoods((uint)itemIDArr[0], (uint)itemIDArr[1], true);
            rewardContainer.updateGoodsSprite();
            // The count shown is the second value of the daily goal's own item_reward.
            rewardContainer.setItemCount((ulong)itemIDArr[1], true, false);
            // Both texts are cleared and the button is shown; onClick is only bound in SePlanInfo.
            labCondition.text = string.Empty;
            labInfo.text = string.Empty;
            btnGet.SetActive(true);

        }
    }
}
