/*
 * Binds one row of the gift list UI to a PSuperGiftData record. The constructor finds the row's
 * labels, button and four reward slots. SetData fills them and picks the price suffix, name,
 * remaining count and button state. A click either starts a payment or sends a reward request
 * through InvestPlanControl. The row reads activityInfo and activityNames from the HaoliView
 * singleton, so HaoliView must have chosen an activity before SetData runs or the button is
 * clicked. RewardOk shows the gift's rewards in the new-items alert after HaoliView receives a
 * reward confirmation.
 */
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.Mall;

namespace com.game.module.InvestPlan
{
    public class HaoliItem
    {
        public GameObject item;
        public PSuperGiftData giftData;

        private UILabel sellout;
        private Button btnGet;
        private UILabel labPrice;
        private UILabel labNumTip;
        private UILabel labName;
        /// <summary>
        /// Holds the reward slots found as children "item0" to "item3" of the row.
        /// </summary>
        private List<ItemContainer> rewardItems;

        private string productName;

        public HaoliItem(GameObject itemObj)
        {
            item = itemObj;

            sellout = NGUITools.FindInChild<UILabel>(item, "sellout");
            labPrice = NGUITools.FindInChild<UILabel>(item, "value");
            labNumTip = NGUITools.FindInChild<UILabel>(item, "numtip");
            labName = NGUITools.FindInChild<UILabel>(item, "name");
            btnGet = NGUITools.FindInChild<Button>(item, "btn_get");
            rewardItems = new List<ItemContainer>();
            // Exactly four slots are built. A gift with more rewards shows only its first four,
            // and SetData hides the slots a gift with fewer rewards does not use.
            for (int i = 0; i < 4; i++)
            {
                // NGUITools.AddMissingComponent returns the ItemContainer already on the child or
                // adds one, so rebuilding a row over a cloned object does not stack components.
                ItemContainer rewardItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item" + i)).initContainer();
                rewardItems.Add(rewardItem);
            }
            // The handler is bound once, and SetData can be called again on the same row to show
            // new data without rebinding.
            btnGet.onClick = GetOnClick;
        }

        public void SetData(PSuperGiftData data)
        {
            item.SetActive(true);
            // The record is kept so the click handler, GoToPay and RewardOk act on the latest
            // data, and HaoliView matches reward updates against giftData.index.
            giftData = data;
            string str_value = StringUtils.GetUlongToString((data.value));
            // A diamond-type activity gets the HaoliItem_100 suffix, and every other buy type gets
            // HaoliItem_200.
            if (Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_DIAMAND)
            {
                labPrice.text = str_value + LanguageManager.GetWord("HaoliItem_100");
            }
            else
            {
                labPrice.text = str_value + LanguageManager.GetWord("HaoliItem_200");
            }
            //the order of names is equal with data
            if (Singleton<HaoliView>.Instance.activityNames.Length >= data.index)
            {
                // data.index is 1-based against the split names, so index 2 reads
                // activityNames[1]; when there are fewer names than the index, the fallback word
                // HaoliItem_300 is used.
                productName = Singleton<HaoliView>.Instance.activityNames[data.index - 1];
            }
            else
            {
                productName = LanguageManager.GetWord("HaoliItem_300");
            }
            labName.text = productName;
            // The difference is cast to int and clamped at zero, e.g. limit 5 and count 7 give 0
            // rather than -2.
            int remaining = System.Math.Max(0, (int)(data.limit - data.count));
            // The format receives the VIP requirement, the remaining count and the limit, in that
            // order.
            labNumTip.text = string.Format(LanguageManager.GetWord("HaoliItem_400"), data.vip, remaining, data.limit);

            //count = limit means: can buy, but not have buy. so there is count>limit
	   
            if (data.count > data.limit)
            {
                // With limit 5, a count of 5 still shows the button, and only a count of 6 or more
                // shows the sellout label.
                sellout.SetActive(true);
                btnGet.SetActive(false);
            }
            else
            {
                sellout.SetActive(false);
                btnGet.SetActive(true);
                // STATE_CAN_BUY labels the button with HaoliItem_500, and any other state uses
                // HaoliItem_600.
                if (data.state == InvestPlanMode.STATE_CAN_BUY)
                {
                    btnGet.label.text = LanguageManager.GetWord("HaoliItem_500");

                }
                else
                {
                    btnGet.label.text = LanguageManager.GetWord("HaoliItem_600");
                }

            }
            // With two rewards, slots 0 and 1 show the goods id (key) and count (val), and slots 2
            // and 3 are hidden.
            for (int i = 0; i < rewardItems.Count; i++)
            {
                if (data.reward.Count > i)
                {
                    rewardItems[i].SetActive(true);
                    rewardItems[i].setGoods(data.reward[i].key, 0, true);
                    rewardItems[i].setItemCount(data.reward[i].val, true, false);
                    rewardItems[i].updateGoodsSprite();
                }
                else
                {
                    rewardItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Only a CAN_BUY gift in a pay-type activity can go to payment, and it is refused with
        /// HaoliItem_700 when count &gt;= limit, which includes count equal to limit that SetData
        /// still shows as available. Every other case sends GetHaoliReward with the activity id and
        /// gift index and opens a waiting view bound to the button; Fun_29_32 closes it when the
        /// reply arrives.
        /// </summary>
        void GetOnClick(GameObject go)
        {


            if (giftData.state == InvestPlanMode.STATE_CAN_BUY)
            {
                if (Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_PAY)
                {
                    if (giftData.count >= giftData.limit)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("HaoliItem_700"));
                    }
                    else
                    {
                        GoToPay();
                    }
                }
                else
                {
                    Singleton<InvestPlanControl>.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id, giftData.index);
                    Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btnGet });
                }
            }
            else
            {
                Singleton<InvestPlanControl>.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id, giftData.index);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { btnGet });
            }

        }

        void GoToPay()
        {
            // giftData.value is cast to int and passed as both amount arguments, together with the
            // name chosen in the last SetData.
            Singleton<PayView>.Instance.GoToPay((int)giftData.value, (int)giftData.value, "1", productName, false);
        }

        /// <summary>
        /// HaoliView calls this after a reward update when InvestPlanMode is in reward mode. Each
        /// reward is added as a goods id and count, and addComplete(0) runs after each one.
        /// </summary>
        public void RewardOk()
        {
            for (int i = 0; i < giftData.reward.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(giftData.reward[i].key, giftData.reward[i].val);
                Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
            }
        }

        public void BuyOk()
        {

        }
    }


}
