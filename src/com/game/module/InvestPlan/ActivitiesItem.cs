/*
 * Builds one row of a recharge or spending activity list from a PPayData entry. The constructor
 * sets the row's labels by activity type, shows the claim button or claimed mark from data.state,
 * fills up to four reward slots, and binds the button to InvestPlanControl.GetActivitiesReward.
 * When a claim succeeds, ActivitiesView calls RewardOk on the matching row, which updates the row
 * and, for one-off types, shows the gained items.
 */
using PCustomDataType;
using com.game.utils;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.InvestPlan
{
	public class ActivitiesItem {
        GameObject item;

        GameObject hasget;
        UILabel email;

        /// <summary>
        /// Kept so RewardOk can list the rewards of this row.
        /// </summary>
        PPayData data;
        Button btnGet;
        UILabel labCondition;
        UILabel labValue;
        ActivitiesView.ActivitiesType activitiesType;

        public ActivitiesItem(GameObject itemObj,PPayData data,ActivitiesView.ActivitiesType activitiesType,uint id)
        {
            this.data = data;
            this.activitiesType = activitiesType;
            item = itemObj;
            hasget = item.FindChild("hasget");
            // State 2 shows the claimed mark and state 1 the claim button; state 0 shows neither.
            hasget.SetActive(data.state == 2);

            email = item.FindInChild<UILabel>("email");
            // Hidden by default; only the two single-recharge types and the two repeatable types
            // below turn it on.
            email.SetActive(false);

            btnGet = item.FindInChild<Button>("btn_get");
            btnGet.SetActive(data.state == 1);
            btnGet.onClick = delegate
            {
                // Sends the activity id and this row's index; that index is also the key
                // ActivitiesView uses to find this row when the reward result comes back.
                Singleton<InvestPlanControl>.Instance.GetActivitiesReward(id, data.index);
            };

            labCondition = item.FindInChild<UILabel>("condition");
            labValue = item.FindInChild<UILabel>("value");
            string _value = StringUtils.GetUlongToString(data.value);
            switch (activitiesType)
            { 
                case  ActivitiesView.ActivitiesType.DanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100");
                    labValue.text = _value + LanguageManager.GetWord("ActivitiesItem_200");
                    email.text = LanguageManager.GetWord("ActivitiesItem_1500");
                    // For these two types the note shows only while state is 0.
                    email.SetActive(data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_100");
                    labValue.text = _value + LanguageManager.GetWord("ActivitiesItem_200");
                    email.text = LanguageManager.GetWord("ActivitiesItem_300");
                    email.SetActive(data.state == 0);
                    break;
                case ActivitiesView.ActivitiesType.LeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_400");
                    labValue.text = _value + LanguageManager.GetWord("ActivitiesItem_500");
                    break;
                case ActivitiesView.ActivitiesType.LeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_600");
                    labValue.text = _value + LanguageManager.GetWord("ActivitiesItem_700");
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiXiaoFei:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_800");
                    labValue.text = _value + LanguageManager.GetWord("ActivitiesItem_900");
                    break;
                case ActivitiesView.ActivitiesType.MeiRiLeiJiChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1000");
                    labValue.text = _value + LanguageManager.GetWord("ActivitiesItem_1100");
                    break;
                case ActivitiesView.ActivitiesType.LianXuChongZhi:
                    labCondition.text = LanguageManager.GetWord("ActivitiesItem_1200");
                    labValue.text = _value + LanguageManager.GetWord("ActivitiesItem_1300");
                    break;
                case ActivitiesView.ActivitiesType.DanBiChongZhiChongFu:
                  labCondition.text = LanguageManager.GetWord("ActivitiesItem_1600");
                  // The two repeatable types show the amount through ShowMoney instead of the
                  // suffixed number used above.
                  labValue.text = StringUtils.ShowMoney(data.value);
                  email.SetActive(true);
                  // The first placeholder is a fixed word when limitTimes is 0, else the limit
                  // followed by a unit word; the second is data.times.
                  email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_1700"),
                    (data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_1800") : data.limitTimes + LanguageManager.GetWord("ActivitiesItem_1900")),data.times);
                  // Repeatable rows never show the claimed mark, even in state 2.
                  hasget.SetActive(false);
                  break;
                case ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu:
                  labCondition.text = LanguageManager.GetWord("ActivitiesItem_2000");
                  labValue.text = StringUtils.ShowMoney(data.value);
                  email.SetActive(true);
                  email.text = string.Format(LanguageManager.GetWord("ActivitiesItem_2100"),
                    (data.limitTimes == 0 ? LanguageManager.GetWord("ActivitiesItem_2200") : data.limitTimes + LanguageManager.GetWord("ActivitiesItem_2300")), data.times);
                  hasget.SetActive(false);
                  break;
            }

            // The row has four reward slots, item0 to item3; rewards past the fourth are not
            // shown, and slots past the reward count are hidden.
            for (int i = 0; i < 4; i++)
            {
              // AddMissingComponent reuses the ItemContainer already on a slot, so rebuilding a
              // recycled row does not stack components.
              ItemContainer icItem = item.FindChild("item" + i).AddMissingComponent<ItemContainer>().initContainer();
              if (i < data.reward.Count)
              {
                icItem.setGoods(data.reward[i].key);
                icItem.updateGoodsSprite();
                icItem.setItemCount(data.reward[i].val);
              }
              icItem.SetActive(i < data.reward.Count);
            }
        }

        public void RewardOk()
        {
            // Repeatable rows only hide both the button and the claimed mark, and show no item
            // alert here.
            if (activitiesType == ActivitiesView.ActivitiesType.DanBiChongZhiChongFu || activitiesType == ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu)
            {
              btnGet.SetActive(false);
              hasget.SetActive(false);
            }
            else
            {
              // One-off rows switch to the claimed mark and queue every reward into the new-items
              // alert, which addComplete then shows.
              hasget.SetActive(true);
              btnGet.SetActive(false);
              for (int i = 0; i < this.data.reward.Count; i++)
              {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(this.data.reward[i].key, this.data.reward[i].val);
              }
              Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            }
        }

    }
}
