/*
 * Shows the duel reward tiers grouped by fight-power bracket, with one toggle tab for each
 * bracket. Init reads every SysTopFightRewardVo from config, makes one tab for each distinct type
 * and groups the rows by type. It then selects the highest type that the player's FightPoint
 * reaches as the default tab. Choosing a tab calls ShowRewardByType, which reuses or creates row
 * objects. It highlights the row whose rank range holds the player's fightRank from
 * PVPDuelMode.MyInfo and fills each row's reward slots.
 */
using Com.Game.Module.Role;
using com.game.Public.UICommon;
using com.game.data;
using com.game.manager;
using com.game.module.hud;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelRankView : BaseView<PVPDuelRankView>
    {
        private UILabel lab_myRank;
        private UILabel lab_timeDesc;
        private UIGrid itemGrid;
        private GameObject rankItemTemplate;

        private UIGrid menu_grid;
        private GameObject menuTemplate;
        /// <summary>
        /// The bracket the player falls in; it keeps its earlier value, 0 by default, when
        /// FightPoint is below every type.
        /// </summary>
        private int myFightType;

        private Dictionary<int, UIToggle> toggleDic = new Dictionary<int, UIToggle>();
        private Dictionary<int, List<SysTopFightRewardVo>> fightRewardDic = new Dictionary<int, List<SysTopFightRewardVo>>();
        private List<int> fightTypes = new List<int>();

        /// <summary>
        /// Row objects are pooled and reused across tabs; they are created only when a tier has
        /// more rows than the pool.
        /// </summary>
        private List<GameObject> rankItems = new List<GameObject>();

        public override string url
        {
            get { return "UI/PvpDuel/PVPDuelRankView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            this.rankItems.Clear();
            FindInChild<Button>("btn_close").onClick = (GameObject obj) => { CloseView(); };

            this.lab_myRank = FindInChild<UILabel>("lab_myRank");
            this.lab_timeDesc = FindInChild<UILabel>("lab_timeDesc");
            this.itemGrid = FindInChild<UIGrid>("panel/grid");
            this.menu_grid = FindInChild<UIGrid>("menu_grid");
            this.menuTemplate = FindChild("menu_grid/btn_menu");

            this.rankItemTemplate = FindChild("panel/grid/rankItem");
            this.rankItemTemplate.SetActive(false);

            this.fightTypes = new List<int>();
            this.fightRewardDic = new Dictionary<int, List<SysTopFightRewardVo>>();
            this.toggleDic = new Dictionary<int, UIToggle>();
            List<SysTopFightRewardVo> fightRewardVos = BaseDataMgr.instance.GetDataListByType<SysTopFightRewardVo>();
            for (int i = 0; i < fightRewardVos.Count; i++)
            {
                SysTopFightRewardVo vo = fightRewardVos[i];
                // The first config row of a type creates its tab and its list; later rows of that
                // type are added in config order. The toggle is named by its type so that
                // OnStateChange can parse the type back.
                if (!this.fightTypes.Contains(vo.type))
                {
                    GameObject menu = NGUITools.AddChild(this.menu_grid.gameObject, this.menuTemplate);
                    UIToggle toggle = menu.GetComponent<UIToggle>();
                    toggle.SetActive(true);
                    UILabel back = toggle.FindInChild<UILabel>("background/label");
                    UILabel front = toggle.FindInChild<UILabel>("hightlight/label");
                    back.text = vo.name;
                    front.text = vo.name;
                    toggle.name = vo.type.ToString();
                    toggle.onStateChange = OnStateChange;
                    this.toggleDic.Add(vo.type, toggle);

                    List<SysTopFightRewardVo> items = new List<SysTopFightRewardVo>();
                    this.fightRewardDic.Add(vo.type, items);
                    this.fightTypes.Add(vo.type);
                }

                this.fightRewardDic[vo.type].Add(vo);
            }

            this.menu_grid.Reposition();

            //计算我的排行可以看到的榜单，这个地方是找到第一个比我低的榜单，把我的符合的榜单设为默认值
            this.fightTypes.Sort();
            // Walks the sorted types from the top. For example, with types 1000, 5000 and 20000
            // and a FightPoint of 7000, 20000 fails and 5000 matches, so 5000 is chosen.
            for (int i = this.fightTypes.Count - 1; i >= 0; i--)
            {
                if (MeVo.instance.FightPoint >= (ulong)this.fightTypes[i])
                {
                    this.myFightType = this.fightTypes[i];
                    break;
                }
            }

            // myFightType must be a key in toggleDic here. When FightPoint is below every type it
            // stays 0, which is a key only if a type 0 exists.
            this.toggleDic[myFightType].startsActive = true;
            this.toggleDic[myFightType].value = true;
        }

        private void OnStateChange(bool state)
        {
            if (state)
            {
                // UIToggle.current is the toggle that changed; its name holds the type set in
                // Init.
                int type = int.Parse(UIToggle.current.name);
                this.ShowRewardByType(type);
            }
        }

        private void ShowRewardByType(int type)
        {
            List<SysTopFightRewardVo> rewardVos = this.fightRewardDic[type];
            // With no MyInfo yet, the rank counts as 0, and 0 or below shows the
            // PVPDuelRankView_100 text.
            int myRank = 0;
            if (PVPDuelMode.Instance.MyInfo != null)
            {
                myRank = PVPDuelMode.Instance.MyInfo.fightRank;
            }

            string _myRank = myRank.ToString();
            if (myRank <= 0)
            {
                _myRank = LanguageManager.GetWord("PVPDuelRankView_100");
            }

            this.lab_myRank.text = LanguageManager.GetWord("PVPDuelRankView_200") + _myRank;
            // The my-rank label shows only on the tab of the player's own bracket.
            NGUITools.SetActive(this.lab_myRank, type == myFightType);

            // All pooled rows are hidden first, so a tier with fewer rows leaves none from a
            // longer tier visible.
            for (int i=0;i < this.rankItems.Count;i++)
            {
                this.rankItems[i].SetActive(false);
            }

            for (int i = 0; i < rewardVos.Count; i++)
            {
                SysTopFightRewardVo vo = rewardVos[i];

                SysTopFightRewardVo lastVo = null;
                bool inner = false;
                // Each row's id is the bottom of its rank range, which starts one past the
                // previous row's id. After id 10, a row with id 20 covers ranks 11-20; ids 2 then
                // 3 give the range 3-3.
                int min = vo.id;
                int max = vo.id;
                if (i > 0)
                {
                    lastVo = rewardVos[i - 1];
                }

                if (lastVo != null && vo.id - lastVo.id > 1)
                {
                    min = lastVo.id + 1;
                }

                // An id of 0 marks the catch-all row for ranks past the previous id, and for the
                // unranked 0. After id 100, ranks 150 and 0 both highlight it. It reads lastVo, so
                // it must not be the first row of its type.
                if (vo.id == 0)
                {
                    inner = myRank > lastVo.id || myRank == 0;
                }
                else if (myRank >= min && myRank <= max)
                {
                    inner = true;
                }
                else
                {
                    inner = false;
                }

                GameObject item;
                // Pooled rows are reused by index; new ones are cloned from the template and kept
                // for later tabs.
                if (i < this.rankItems.Count)
                {
                    item = this.rankItems[i];
                }
                else
                {
                    item = NGUITools.AddChild(this.itemGrid.gameObject, this.rankItemTemplate);
                    this.rankItems.Add(item);
                }
                
                item.SetActive(true);
                setItemInfo(item, vo, inner);
            }

            this.itemGrid.Reposition();
        }

        private void setItemInfo(GameObject item, SysTopFightRewardVo vo, bool inner)
        {
            UISprite icon  = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel label  = NGUITools.FindInChild<UILabel>(item, "label");
            var hightlight = NGUITools.FindInChild<UISprite>(item, "select");
            NGUITools.SetActive(hightlight, inner);
            // Ids 1 to 3 show a medal sprite; 0 and ids from 4 up show the tier's desc text.
            if (vo.id != 0 && vo.id < 4)
            {
                NGUITools.SetActive(label, false);
                NGUITools.SetActive(icon, true);
                icon.spriteName = UIUtils.GetRankSpriteName((byte)vo.id);
            }
            else
            {
                NGUITools.SetActive(label, true);
                NGUITools.SetActive(icon, false);
                label.text = vo.desc;
            }

            // goods_reward parses to flat pairs of goods id and count. Four ints fill btn_item1
            // with rewards[0] × rewards[1] and btn_item2 with rewards[2] × rewards[3]; an odd last
            // int is dropped by the division.
            int[] rewards = StringUtils.GetArrayStringToInt(vo.goods_reward);
            int count = rewards.Length / 2;
            for (int i = 0; i < count; i++)
            {
                GameObject it = NGUITools.FindChild(item, "btn_item" + (i + 1));
                NGUITools.SetActive(it, true);
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(it).initContainer();
                itemContainer.setGoods((uint)rewards[i * 2], 0, true);
                itemContainer.setItemCount((uint)rewards[i * 2 + 1], true);
                itemContainer.updateGoodsSprite();
            }

            // Slots past this tier's rewards are hidden, so none keeps the goods of another tier.
            foreach (Transform slot in item.transform)
            {
                // The digits after "btn_item" give the slot number, so with count 2, btn_item3 and
                // later slots are hidden. int.Parse needs every btn_item child to end in a number.
                if (slot.name.StartsWith("btn_item") && int.Parse(slot.name.Substring(8)) > count)
                {
                    NGUITools.SetActive(slot.gameObject, false);
                }
            }
        }
    }
}
