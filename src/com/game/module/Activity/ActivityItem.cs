/*
 * Builds and drives one reward row of an activity list. SetInfo stores the ItemInfo and its gift,
 * then InitItems picks the description text and the claim request from the gift id, fills up to
 * four reward icons and hooks the claim button to GetAward. The status setter and the per-frame
 * Update then change the same button and label. Update and the status setter both use btn_get and
 * desc, which only InitItems assigns, so SetInfo has to run first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Activity
{
    public class ActivityItem : MonoBehaviour
    {
		/// <summary>
		/// Gift definition taken from the ItemInfo; its id picks the description branch in
		/// InitItems and the request branch in GetAward, and its type is shown in the text and sent
		/// with most requests.
		/// </summary>
		public SysGiftVo gift;
        /// <summary>
        /// Checked against Time.time in Update, so it holds an absolute Time.time moment rather
        /// than a length of time.
        /// </summary>
        public float restTime;
    
        ItemInfo info;
    
        UILabel desc;
        public Button btn_get;
        UISprite ok;
        
        /// <summary>
        /// Position of this row taken from the ItemInfo; the level, online and Zhanli requests send
        /// it plus one.
        /// </summary>
        private byte index;

        /// <summary>
        /// Gains one entry for each filled reward slot. It is never cleared here, so calling
        /// InitItems again adds the containers a second time.
        /// </summary>
        public List<ItemContainer> itemContainerList = new List<ItemContainer>();

        float temptime = 0;

        public void SetInfo(ItemInfo info)
        {
            this.info = info;
            gift = info.giftVO;
            index = info.index;
            // The object name is 10000 plus the gift type, so type 5 gives "10005".
            this.name = (10000 + gift.type).ToString();
            InitItems();
        }

        public void Update()
        {
            // Only rows whose info.type is 2 run the countdown. Each frame it overwrites the
            // button and the description, including anything the status setter set.
            if (info.type == 2)
            {
                if (restTime > Time.time)
                {
                    temptime = restTime - Time.time;
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_900");
                    btn_get.isEnabled = false;
                }
                else
                {
                    temptime = 0;
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_1000");
                    btn_get.isEnabled = true;
                }
                // The remaining float time is rounded to the nearest whole number by
                // Convert.ToInt32, so 12.6 is shown as 13; once the deadline has passed the label
                // shows zero.
                desc.text = TimeUtil.GetTimeHhmmss(Convert.ToInt32(temptime));
            }
        }

        public void InitItems()
        {
            desc = NGUITools.FindInChild<UILabel>(this.gameObject, "desc");

            // Ids are checked in this order. Any four-digit id shares the first branch with
            // 1000001, and ids that match no branch keep whatever text the label already had.
            if (gift.id == 1000001 || gift.id.ToString().Length == 4)
            {
				desc.text = LanguageManager.GetWord("ActivityItem_100") + gift.type + LanguageManager.GetWord("ActivityItem_200");
            }
            else if(gift.id==1000003)
            {
				desc.text = LanguageManager.GetWord("ActivityItem_300") + gift.type + LanguageManager.GetWord("ActivityItem_400");
            }
            else if (gift.id == 1000005)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_1100") + gift.type;
            }
            else if (gift.id == 1000010)
            {
                desc.text = LanguageManager.GetWord("ActivityItem_1200") + gift.type + LanguageManager.GetWord("ActivityItem_1300"); 
            }
            else if (gift.id == 1000004)//在线时长
            {
                // Three formats depending on gift.type. For 45 it appends 45 and word 600; for 120
                // (an exact multiple of 60) it appends 2 and word 700; for 90 it fills word 800
                // with TimeUtil.GetTime(5400).
                desc.text = LanguageManager.GetWord("ActivityItem_500") +  (gift.type < 60 ? gift.type + LanguageManager.GetWord("ActivityItem_600") : gift.type % 60 == 0 ? gift.type / 60 + LanguageManager.GetWord("ActivityItem_700") : string.Format(LanguageManager.GetWord("ActivityItem_800"), TimeUtil.GetTime(gift.type * 60)));
            }
            else if (gift.id.ToString().Length == 5)
            {
                if (info.type == 3)
                {
                    desc.text = string.Format(LanguageManager.GetWord("ActivityItem_1500"), gift.type);
                }
                else
                {
                    // Five-digit ids with an info.type other than 3 get a colour prefix in front
                    // of the formatted text.
                    desc.text = "[00FFFF]" + string.Format(LanguageManager.GetWord("ActivityItem_1600"),gift.type);
                }
            }

            // The button is found and wired here, so GetAward only answers clicks after InitItems
            // has run.
            btn_get = NGUITools.FindInChild<Button>(this.gameObject, "btn_get");
            btn_get.InitView();
            btn_get.onClick = GetAward;
            ok = NGUITools.FindInChild<UISprite>(this.gameObject, "Ok");
    
            if (gift != null && gift.goods != null)
            {
                // The gift's goods table is indexed by job minus one, and it falls back to entry 0
                // when the table is too short. For example, job 3 with three entries uses
                // goods[2], while job 3 with one entry uses goods[0].
                int pro = MeVo.instance.job - 1;
                uint[][] reward = null;
                if (gift.goods.Length > pro)
                {
                    reward = gift.goods[pro];
                }
                else
                {
                    reward = gift.goods[0];
                }
                if (reward != null)
                {
                    // The row has four fixed slots named items/0 to items/3. Rewards beyond the
                    // fourth are not shown, and unused slots are hidden.
                    for (int i = 0; i < 4; i++)
                    {
                        GameObject item = NGUITools.FindChild(this.gameObject, "items/" + i);

                        if (i < reward.Length)
                        {
                            // Each reward entry is a pair: element 0 is the goods id and element 1
                            // is the count.
                            SetItemContainer(item, reward[i][0], reward[i][1]);
                        }

                        else
                            item.SetActive(false);

                    }
                }

            }
            else if (info.reward != null)
            {
                // When the gift has no goods table, the key and value pairs in info.reward fill
                // the same four slots instead.
                for (int i = 0; i < 4; i++)
                {
                    GameObject item = NGUITools.FindChild(this.gameObject, "items/" + i);

                    if (i < info.reward.Count)
                    {
                        SetItemContainer(item, info.reward[i].key, info.reward[i].val);
                    }

                    else
                        item.SetActive(false);

                }
            }
            
        }

        private void SetItemContainer(GameObject go,uint id,uint count)
        {
            go.SetActive(true);

            // AddMissingComponent reuses an ItemContainer that the slot already has, so running
            // this again does not stack components.
            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(go);
            container.initContainer();

            container.setGoods(id);
            container.setItemCount(count, true);
            container.updateGoodsSprite();

            container.SetActive(true);

            itemContainerList.Add(container);
        }

        /// <summary>
        /// Sends the claim request that matches the gift id and opens the waiting view. Ids that
        /// match no branch do nothing.
        /// </summary>
        private void GetAward(GameObject obj)
        {
            if (gift.id == 1000001)//用户等级
            {
                Singleton<ActivityMode>.Instance.ApplyAward((byte)gift.type);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000003)
            {
                // The position is sent one-based, so index 0 requests position 1.
                Singleton<ActivityMode>.Instance.ApplyGetLevelGift((byte)(index+1));
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000004)//在线时长
            {
                Singleton<ActivityMode>.Instance.ApplyGetOnlineGift((byte)(index+1));
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000005)
            {
                Singleton<ActivityMode>.Instance.ApplyGetZhanliGift(index + 1u);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id.ToString().Length == 4)//每日登录限时领取
            {
                
                
                // Four-digit ids send both the gift id and its type narrowed to a byte.
                Singleton<ActivityMode>.Instance.ApplyGetLoginLimitTimeGift((uint)gift.id, (byte)gift.type);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id.ToString().Length == 5)//回归拉人
            {
                // The last argument is 1 for rows whose info.type is 3 and 2 for all other rows,
                // the same split that InitItems uses for the text.
                if (info.type == 3)
                {
                    Singleton<ActivityMode>.Instance.ApplyGetReturnLandingGift((uint)gift.id, (byte)gift.type, 1);
                }
                else
                {
                    Singleton<ActivityMode>.Instance.ApplyGetReturnLandingGift((uint)gift.id, (byte)gift.type, 2);
                }
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000010)//Fb邀请好友
            {
                Singleton<ActivityMode>.Instance.GetFbInviteReward((ushort)gift.type);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else if (gift.id == 1000006)//SdkBindAcount
            {
                // Unlike the other branches, this one opens no waiting view. It asks the role
                // module whether binding is still needed and only requests the award when it is
                // not.
                if (Singleton<Com.Game.Module.Role.RoleMode>.Instance.TwCheckNeedBind())
                {
                    Singleton<Com.Game.Module.Role.RoleMode>.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
                }
                else
                {

                    Singleton<ActivityMode>.Instance.ApplySDKBindAcountAward(1000006);
                }
            }
        }

        StatusReward _status;
        /// <summary>
        /// Setting the status rewrites the button, the tick sprite and the description. The getter
        /// just returns the last value that was set.
        /// </summary>
        public StatusReward status
        {
            set
            {
                _status = value;

                if (value == StatusReward.canNotGet)
                {
                    NGUITools.SetActive(ok, false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_900");
                    btn_get.isEnabled = false;
                    NGUITools.SetActive(desc, true);
                }
                else if (value == StatusReward.Get)
                {
                    NGUITools.SetActive(ok, false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_1000");
                    btn_get.isEnabled = true;
                    NGUITools.SetActive(desc, true);
                }
                else if (value == StatusReward.hadGet)
                {
                    NGUITools.SetActive(ok, true);
                    btn_get.SetActive(false);
                    NGUITools.SetActive(desc, false);
                    // Hides the whole row once claimed, not just its button.
                    this.gameObject.SetActive(false);
                }

            }
            get
            {
                return _status;
            }
        }
    }
}
