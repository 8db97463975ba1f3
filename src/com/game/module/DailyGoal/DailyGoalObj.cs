/*
 * Drives one row of the daily-goal list. The constructor finds the row's widgets, fills in the
 * fixed config text, reward, icon and frame, and turns the goal's start and end times into
 * hour*100+minute numbers. DailyGoalView calls Update with each server record and the current
 * server time. Update sets whether the row is shown, which buttons and labels appear, and the
 * row's name, which the view later parses to choose a guide button. After a claim, the view uses
 * the static getReward to read what to show in the reward alert. SetReRewardView reuses the same
 * reward logic to fill another row's item slot.
 */
using UnityEngine;

namespace com.game.module.DailyGoal
{
    public class DailyGoalObj
    {
        /// <summary>
        /// The cloned row that this object controls; Update and SetActive switch it on and off and
        /// rename it.
        /// </summary>
        public GameObject item;
        /// <summary>
        /// Claim button; Update shows it only while the goal is claimable (state 1).
        /// </summary>
        public Button join;
        /// <summary>
        /// Button that goes to where the goal is done. It is shown when the config has a positive
        /// direction and hidden once the goal becomes claimable.
        /// </summary>
        public Button btnGo;
        private UILabel numLabel;
        private UILabel noLabel;

        private UILabel labName;
        private UILabel labLastDay;

        /// <summary>
        /// Row background; at the end of each Update its sprite is set from whether the claim
        /// button is showing.
        /// </summary>
        private UISprite bgImage;

        public DailyGoalObj(GameObject item, data.SysDailyGoalVo dailyGoal)
        {
            this.item = item;
            // dailyGoal must be set before SetRewardLab, because that method reads item_reward
            // from it.
            this.dailyGoal = dailyGoal;

			SetRewardLab(item);
            labName = NGUITools.FindInChild<UILabel>(item, "name");
			labName.text = dailyGoal.name;
            labLastDay = NGUITools.FindInChild<UILabel>(item, "lastDay");
			NGUITools.FindInChild<UILabel>(item,"info").text = dailyGoal.desc;
            join = NGUITools.FindInChild<Button>(item, "btn_join");
            join.onClick = delegate(GameObject obj)
            {
                // Passes the join button to the waiting view first, then sends the goal id,
                // narrowed to byte, to DailyGoalMode.GetReward.
                test.Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(new Button[] { join });
                test.Singleton<DailyGoalMode>.Instance.GetReward((byte)dailyGoal.id);
            };
            join.SetActive(false);

            btnGo = NGUITools.FindInChild<Button>(item, "btn_go");
            btnGo.onClick = delegate(GameObject obj)
            {
                // The list view closes before navigating. Direction 85 opens the NPC shop through
                // MallControl, and any other direction is passed to UIGuideConst.openByUIGuideID.
                test.Singleton<DailyGoalView>.Instance.CloseView();
                if (dailyGoal.direction == 85)
                {//快速购买药品
                    test.Singleton<Mall.MallControl>.Instance.AutoRunOpenNpcShop();
                    return;
                }
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(dailyGoal.direction, null);
            };
            btnGo.SetActive(false);

            numLabel = NGUITools.FindInChild<UILabel>(item, "numlabel");
            noLabel = NGUITools.FindInChild<UILabel>(item, "noLabel");

            bgImage = NGUITools.FindInChild<UISprite>(item, "neikuang3");

            NGUITools.SetActive(numLabel, false);
            if (dailyGoal.direction > 0)
            {
                btnGo.SetActive(true);
            }
            // A goal with a required count starts with the counter showing need_times/need_times,
            // e.g. 5/5. Update replaces this with live progress.
            if (dailyGoal.need_times > 0)
            {
                numLabel.text = dailyGoal.need_times + "/" + dailyGoal.need_times;
                NGUITools.SetActive(numLabel, true);
                NGUITools.SetActive(noLabel, false);
            }
            // The first two parsed integers are hour and minute, combined so they compare directly
            // with DailyGoalView.GetSeverTime: 10 and 30 give 1030. A start_time of two characters
            // or fewer means the goal has no time window, and -1 marks both bounds.
            if(dailyGoal.start_time.Length > 2)
            {
                int[] timeParts = utils.StringUtils.GetArrayStringToInt(dailyGoal.start_time);
                startTime = timeParts[0] * 100 + timeParts[1];
                timeParts = utils.StringUtils.GetArrayStringToInt(dailyGoal.end_time);
                endTime = timeParts[0] * 100 + timeParts[1];
            }else
            {
                startTime = -1;
                endTime = -1;
            }

            // icon[0] is a sprite name in the CommonIcon atlas. icon[1] is a colour that picks the
            // quality frame, and the effect background uses the same frame name with 1 appended.
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "item/icon");
            icon.atlas = test.Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = dailyGoal.icon[0].ToString(); ;

            NGUITools.FindInChild<UISprite>(item, "item/pzk").spriteName = Public.UICommon.UIUtils.getItemFrameNameByColor(dailyGoal.icon[1]);
            NGUITools.FindInChild<UISprite>(item, "item/effect_background").spriteName = Public.UICommon.UIUtils.getItemFrameNameByColor(dailyGoal.icon[1])+"1";
        }

        public data.SysDailyGoalVo dailyGoal
        {
            get;
            private set;
        }

        /// <summary>
        /// Window bounds as hour*100+minute, or -1 when the goal has no window.
        /// </summary>
        public float startTime;

        public float endTime;

		/// <summary>
		/// An item_reward of three to nineteen characters is read as an item id and a count. A
		/// string of twenty or more is read as triples of VIP level, item id and count, and the
		/// first triple whose VIP level is at least the player's vip is used. For example, values
		/// 3,101,5,10,102,8 with vip 5 skip the first triple and show item 102 X 8. If no triple
		/// matches, or the string is two characters or fewer, the label is left as it was.
		/// </summary>
		void SetRewardLab(GameObject item)
		{
			UILabel labReward = NGUITools.FindInChild<UILabel>(item, "reward");
            if (dailyGoal.item_reward.Length > 2)
            {
                if (dailyGoal.item_reward.Length < 20)
                {
                    int[] rewardValues = utils.StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                    uint itemID = (uint)rewardValues[0];
                    string itemName = null;
                    // Equipment and ordinary goods keep their names in separate tables, so the id
                    // decides which lookup is used.
                    if (consts.GoodsConst.IsEquip(itemID))
                    {
                        itemName = manager.BaseDataMgr.instance.getEquipVo(itemID).name;
                    }
                    else
                    {
                        itemName = manager.BaseDataMgr.instance.getGoodsVo(itemID).name;
                    }
                    labReward.text = LanguageManager.GetWord("DailyGoalObj_100") + itemName + " X " + rewardValues[1];
				}else
				{
                    int[] rewardValues = utils.StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
					for (int i = 0; i < rewardValues.Length; i+=3) {
						if(vo.MeVo.instance.vip <= rewardValues[i])
						{
							uint itemID = (uint)rewardValues[i+1];
							string itemName = null;
							if (consts.GoodsConst.IsEquip(itemID))
							{
								itemName = manager.BaseDataMgr.instance.getEquipVo(itemID).name;
							}
							else
							{
								itemName = manager.BaseDataMgr.instance.getGoodsVo(itemID).name;
							}
                            labReward.text = LanguageManager.GetWord("DailyGoalObj_200")+ itemName + " X " + rewardValues[i + 2];
							break;
						}
					}
				}
			}
		}
        /// <summary>
        /// Uses the same length test and VIP rule as SetRewardLab. Instead of text, it fills an
        /// ItemContainer on the row's item child, adding the component if it is missing, with the
        /// chosen item and count.
        /// </summary>
        private void SetItem(GameObject item)
        {
            if (dailyGoal.item_reward.Length > 2)
            {
                if (dailyGoal.item_reward.Length < 20)
                {
                    int[] rewardValues = utils.StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
					ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item"));
					itemContainer.initContainer();
					itemContainer.setGoods((uint)rewardValues[0],0,true);
					itemContainer.setItemCount((uint)rewardValues[1],true,false);
					itemContainer.updateGoodsSprite();
                }
                else
                {
                    int[] rewardValues = utils.StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                    for (int i = 0; i < rewardValues.Length; i += 3)
                    {
                        if (vo.MeVo.instance.vip <= rewardValues[i])
                        {
							ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "item"));
							itemContainer.initContainer();
							itemContainer.setGoods((uint)rewardValues[i+1],0,true);
							itemContainer.setItemCount((uint)rewardValues[i+2],true,false);
							itemContainer.updateGoodsSprite();
							break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the goal config by id and applies the same length test and VIP triple rule as
        /// SetRewardLab. When no triple fits the player's vip, it returns 0 for both outputs.
        /// </summary>
        public static void getReward(uint id,out uint itemId,out uint itemNum)
        {
            data.SysDailyGoalVo dailyGoal = manager.BaseDataMgr.instance.GetDataById<data.SysDailyGoalVo>(id);
            int[] rewardValues = utils.StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
            if (dailyGoal.item_reward.Length < 20)
            {
                itemId = (uint)rewardValues[0];
                itemNum = (uint)rewardValues[1];
            }
            else
            {
                int[] vipRewardValues = utils.StringUtils.GetArrayStringToInt(dailyGoal.item_reward);
                for (int i = 0; i < vipRewardValues.Length; i += 3)
                {
                    if (vo.MeVo.instance.vip <= vipRewardValues[i])
                    {
                        itemId = (uint)vipRewardValues[i + 1];
                        itemNum = (uint)vipRewardValues[i + 2];
                        return;
                    }
                }
                itemId = 0;
                itemNum = 0;
            }
        }
        
        /// <summary>
        /// Shows this goal's name and reward item on another row.
        /// </summary>
        public void SetReRewardView(GameObject item)
        {
            NGUITools.FindInChild<UILabel>(item, "name").text = dailyGoal.name;

            SetItem(item);
        }
        public void SetActive(bool isActive)
        {
            item.SetActive(isActive);
        }
        

        /// <summary>
        /// severTime is the current server time as hour*100+minute. Goals with ids below 4 do not
        /// take a claimable state from the server. They are hidden and become claimable only while
        /// severTime lies within startTime..endTime, so outside the window they stay hidden. The
        /// adjusted state is written onto pdg, so the caller's record keeps it.
        /// </summary>
        public void Update(PCustomDataType.PDailyGoal pdg,float severTime)
        {
			NGUITools.SetActive(labLastDay,false);
            if (dailyGoal.id < 4 && pdg.state == 1)
            {
                pdg.state = 0;
            }
            if (pdg.state == 0)
            {//没有达成
                if (dailyGoal.id < 4)
                {
                    item.SetActive(false);
                    if (severTime >= startTime && severTime <= endTime)
                    {
                        pdg.state = 1;
                    }
                }else
                {
                    item.SetActive(true);
                }
            }
          // The state is read again after the adjustment above, so a goal just set to 1 falls into
          // the claimable branch below.
          if (pdg.state == 2)
            {//全部领取
                item.SetActive(false);
                join.SetActive(false);
                NGUITools.SetActive(noLabel,true);
                // Unclaimable rows are named 2000+id and claimable rows 1000+id. DailyGoalView
                // parses these names and picks the smallest number as its guide target.
                item.name = (2000+dailyGoal.id).ToString();
            }else if (pdg.state == 0)
            {//没有达到
                join.SetActive(false);
                if (dailyGoal.direction > 0)
                {
                    // With a required count the label shows progress, e.g. 2/5. Otherwise goal 17,
                    // goals 1 to 3 and every other goal each get their own localized text.
                    if (dailyGoal.need_times > 0)
                    {
                        numLabel.text = pdg.value + "/" + dailyGoal.need_times;
                    }else if (pdg.id == 17)
                    {
                        numLabel.text = LanguageManager.GetWord("DailyGoalObj_300");
                    }
                    else if (pdg.id == 1 || pdg.id == 2 || pdg.id == 3)
                    {
                        numLabel.text = LanguageManager.GetWord("DailyGoalObj_400");
                    }else
                    {
                        numLabel.text = LanguageManager.GetWord("DailyGoalObj_500");
                    }
                    NGUITools.SetActive(numLabel, true);
                    NGUITools.SetActive(noLabel, false);
                }else
                {
                    // Goals without a direction show noLabel instead of the counter.
                    NGUITools.SetActive(noLabel, true);
                    if (pdg.id == 1 || pdg.id == 2 || pdg.id == 3)
                    {
                        noLabel.text = LanguageManager.GetWord("DailyGoalObj_600");
                    }else
                    {
                        noLabel.text = LanguageManager.GetWord("DailyGoalObj_700");
                    }
                }
                item.name = (2000 + dailyGoal.id).ToString();
            }else if (pdg.state == 1)
            {//达成可以领取
                if (dailyGoal.id == 17)
                {
                    // Goal 17 also shows a days-left text built from MallMode.mouthCardLeftDay.
                    labLastDay.text = LanguageManager.GetWord("DailyGoalObj_800") + test.Singleton<Mall.MallMode>.Instance.mouthCardLeftDay + LanguageManager.GetWord("DailyGoalObj_900");
                    NGUITools.SetActive(labLastDay, true);
                    Vector3 pos = labLastDay.transform.localPosition;
                    // MakePixelPerfect resizes the name label to its text first, so the days-left
                    // label lands 30 pixels past the name's real width.
                    labName.MakePixelPerfect();
                    pos.x = labName.transform.localPosition.x + labName.width + 30;
                    labLastDay.transform.localPosition = pos;
                }

                item.SetActive(true);
                NGUITools.SetActive(numLabel, false);
                NGUITools.SetActive(noLabel, false);
                btnGo.SetActive(false);
                join.SetActive(true);
                item.name = (1000 + dailyGoal.id).ToString();
            }
			// This runs after every branch, so the highlighted background diban07 always follows
			// the claim button's own active flag.
			bgImage.spriteName = join.gameObject.activeSelf ? "diban07" : "diban06";
        }
    }

}
