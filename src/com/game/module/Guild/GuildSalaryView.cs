/*
 * Displays the guild salary panel: the guild's activity value, the player's salary, and a
 * scrollable list of activity reward rows read from config data. Init wires the close and help
 * widgets and keeps the grid's single "item" child as a hidden template in itemList. Each open
 * calls UpdateReward, which clones the template as needed and fills one row per reward config
 * entry. It then reads the basic guild info and welfare data that GuildMode already holds to fill
 * the two labels.
 */
using UnityEngine;
using System.Collections.Generic;

using com.u3d.bases.display.character;
using com.game.module.test;
using Proto;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.vo;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Tips;
namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 领取薪水面板
    /// </summary>
    public class GuildSalaryView : BaseView<GuildSalaryView>
    {
        private UILabel labActive;
        private UILabel labSalary;
        private Button btnClose;

        private UIGrid grid;
        private UIScrollView scrollView;

        //通用的UI资源
        private List<GameObject> itemList;
        /// <summary>
        /// Template row found under the grid. It is also itemList[0], so it serves as the first
        /// reward row and is not only a source for clones.
        /// </summary>
        private GameObject itemObj;

        UIWidgetContainer help;

        //------------------Override Methods-----------------------
        public override string url { get { return "UI/Guild/GuildSalary.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override int panelID
        {
            get
            {
                return 131;
            }
        }

        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            labActive = FindInChild<UILabel>("info/active");
            labSalary = FindInChild<UILabel>("info/salary");
            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate (GameObject go)
            {
                CloseView();
            };
            grid = FindInChild<UIGrid>("rewardlist/ScrolView/grid");
            scrollView = FindInChild<UIScrollView>("rewardlist/ScrolView");
            // Each grid reposition resets the scroll view, so the list goes back to its start
            // after UpdateReward lays out the rows.
            grid.onReposition = scrollView.ResetPosition;
            itemList = new List<GameObject>();
            itemObj = grid.transform.Find("item").gameObject;
            itemList.Add(itemObj);
            // Stays hidden until UpdateReward decides whether a reward row uses it.
            itemObj.SetActive(false);

            help = FindInChild<UIWidgetContainer>("info/help");
            help.onClick = delegate(GameObject obj)
            {
                // Shows the help text as a tip placed at the help widget's world position.
                Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildSalaryView_Help"), PopupRule.STAND_OUT, help.transform.position.x, help.transform.position.y);
            };
        }

        protected override void HandleAfterOpenView()
        {
            UpdateReward();

            // Each label is updated only when GuildMode already holds its data. If a lookup
            // returns null, that label keeps the text it had.
            Proto.GuildBasicInfoMsg_31_6 myBasicInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (myBasicInfo != null)
            {
                labActive.text = myBasicInfo.other.activeValue.ToString();
            }

            GuildWelfareMsg_31_45 giftInfo = Singleton<GuildMode>.Instance.GiftInfo;
            if (giftInfo != null)
            {
                labSalary.text = giftInfo.salary.ToString();
            }
        }


        /// <summary>
        /// 更新奖励列表
        /// </summary>
        void UpdateReward()
        {
            Dictionary<uint, object>.ValueCollection rewardRows = BaseDataMgr.instance.GetDicByType<SysGuildActivityRewardVo>().Values;
            List<SysGuildActivityRewardVo> rewardVos = new List<SysGuildActivityRewardVo>();
            foreach (SysGuildActivityRewardVo rewardVo in rewardRows)
            {
                // Inserting every row at index 0 reverses the order in which the dictionary lists
                // its values.
                rewardVos.Insert(0, rewardVo);//排序
            }

            int count = rewardVos.Count;
            int curCount = itemList.Count;
            // Clones only the shortfall. With 6 reward rows and 1 pooled item, 5 clones are made;
            // the pool never shrinks.
            for (int i = 0; i < count - curCount; i++)
            {
                GameObject item = GameObject.Instantiate(itemObj) as GameObject;
                item.gameObject.name = itemObj.gameObject.name;
                // Parenting to the template's parent puts the clones in the grid. Resetting the
                // local transform makes them match the template before Reposition lays them out.
                item.transform.parent = itemObj.transform.parent.transform;
                item.transform.localPosition = UnityEngine.Vector3.zero;
                item.transform.localRotation = UnityEngine.Quaternion.identity;
                item.transform.localScale = UnityEngine.Vector3.one;
                itemList.Add(item);
            }

            for (int i = 0; i < itemList.Count; ++i)
            {
                // Rows beyond the reward count stay in the pool but are hidden.
                if (i < count)
                {
                    itemList[i].SetActive(true);
                    NGUITools.FindInChild<UILabel>(itemList[i], "active").text = string.Format(LanguageManager.GetWord("GuildSalaryView_100"), rewardVos[i].id);
                    // Each row has five fixed slots named item1 to item5, and a reward with fewer
                    // goods hides the slots at the end.
                    for (int m = 0; m < 5; m++)
                    {
                        GameObject goods = NGUITools.FindChild(itemList[i], "item" + (m + 1));
                        // Each goods entry is a pair: index 0 goes to setGoods and index 1 goes to
                        // setItemCount.
                        if (m < rewardVos[i].goods.Length)
                        {
                            ItemContainer rankItemContainer = goods.GetComponent<ItemContainer>();
                            // The ItemContainer is added and initialised only the first time a
                            // slot is used, and it is reused on later updates.
                            if (rankItemContainer == null)
                            {
                                rankItemContainer = goods.AddComponent<ItemContainer>();
                                rankItemContainer.initContainer();
                            }
                            rankItemContainer.setGoods(rewardVos[i].goods[m][0], 0);
                            rankItemContainer.setItemCount(rewardVos[i].goods[m][1], true);
                            rankItemContainer.updateGoodsSprite();
                        }
                        else
                        {
                            goods.SetActive(false);
                        }
                    }
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }
            grid.Reposition();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Opens the same help tip as the handler wired in Init, placed at the help widget's
        /// position.
        /// </summary>
        private void HelpOnClick(GameObject obj)
        {
            Singleton<TextTipsView>.Instance.openView(LanguageManager.GetWord("GuildSalaryView_Help"), PopupRule.STAND_OUT, help.transform.position.x, help.transform.position.y);
        }

    }
}
