/*
 * Runs a standalone popup for upgrading guards; it is loaded from an asset bundle, shown on the
 * high layer and destroyed when closed. It lists the player's active guards sorted by id and shows
 * the selected guard's current and next-level bonus with the item and gold cost. Each press of the
 * up button sends one upgrade request. Selecting a row runs OnSlectSpiritChange, which stores the
 * cost state (itemId, haveItem, needGold) that OnUp reads. Guard-info and bag updates from the
 * models redraw the list and the item count.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using com.game.consts;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;
using PCustomDataType;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;

namespace com.game.module.GuardSprite
{
    class GuardSpriteStrengView : BaseView<GuardSpriteStrengView>
    {

        private UIGrid grid;
        private UILabel spiritName;
        private UILabel curLv;
        private UILabel curAtt;
        private UILabel nexLv;
        private UILabel nexAtt;
        private UILabel itemNum;
        private UILabel goldNum;
        private UISprite spiritIcon;
        private UIToggle autoBuy;
        private UISprite itemIcon;
        private Button btn_up;
        /// <summary>
        /// Config of the selected guard; the upgrade request and both refresh handlers read its id.
        /// </summary>
        private SysGuardVo curVo;
        /// <summary>
        /// Whether the bag holds enough of the next-level item; forced true at max level so OnUp
        /// never offers a purchase there.
        /// </summary>
        private bool haveItem;
        private uint itemId;
        /// <summary>
        /// Gold cost of the next level; it is 0 at max level.
        /// </summary>
        private int needGold;

        public override string url
        {
            get
            {
                return "UI/GuardSprite/GuardSpriteStrengView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject o) => {
                CloseView();
            };
            grid = FindInChild<UIGrid>("spirits/grid");
            spiritName = FindInChild<UILabel>("Info/name");
            spiritIcon = FindInChild<UISprite>("Info/icon");
            curLv = FindInChild<UILabel>("Info/curLv");
            curAtt = FindInChild<UILabel>("Info/curAtt");
            nexLv = FindInChild<UILabel>("Info/nexLv");
            nexAtt = FindInChild<UILabel>("Info/nexAtt");
            itemNum = FindInChild<UILabel>("item/num");
            goldNum = FindInChild<UILabel>("gold/num");
            itemIcon = FindInChild<UISprite>("item/icon");

            btn_up = FindInChild<Button>("btn_up");
            btn_up.onClick = OnUp;
            autoBuy = FindInChild<UIToggle>("autoBuy");
        }

        protected override void HandleAfterOpenView()
        {
            InitSpirits();
        }

        /// <summary>
        /// Sorts the mode's activeList in place by id. Rows are children named by index and found
        /// by that name. A missing row is cloned from the last existing one found. Looping to the
        /// larger of child count and guard count hides any surplus rows.
        /// </summary>
        private void InitSpirits()
        {
            List<PGuard> spirits = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList;
            spirits.Sort((PGuard l, PGuard r) => { return l.id.CompareTo(r.id); });
            GameObject last = null;
            for (int i = 0; i < grid.transform.childCount || i < spirits.Count; i++)
            {
                GameObject go = FindChild("spirits/grid/" + i);
                if (i < spirits.Count)
                {
                    if (go == null)
                    {
                        go = NGUITools.AddChild(grid.gameObject, last);
                    }
                    else
                    {
                        last = go;
                    }
                    go.SetActive(true);
                    go.name = i.ToString();
                    uint lvl = spirits[i].lvl;
                    var vo = BaseDataMgr.instance.GetDataById<SysGuardVo>(spirits[i].id);
                    UILabel nameLabel = go.FindInChild<UILabel>("name");
                    nameLabel.text = vo.name;
                    nameLabel.color = ColorConst.Color2_color;
                    UILabel fp = go.FindInChild<UILabel>("fightPoint");
                    fp.text = "LV." + lvl;
                    fp.color = ColorConst.Color1_color;
                    UISprite icon = go.FindInChild<UISprite>("head");
                    icon.SetItemIcon(vo.icon);
                    var tips = go.FindInChild<UISprite>("tips");
                    NGUITools.SetActive(tips, false);
                    UIToggle tg = go.GetComponent<UIToggle>();
                    // The handler captures this refresh's vo and lvl, which are refreshed when the
                    // next guard-info update rebuilds the rows.
                    tg.onStateChange = (UIToggle.OnStateChange)((bool state) =>
                    {
                        if (state && UIToggle.current == tg)
                        {
                            OnSlectSpiritChange(vo, lvl);
                        }
                    });
                    // While nothing is selected, every row passes this test; afterwards only the
                    // row with the current id is switched on again.
                    if (curVo == null || vo.id == curVo.id)
                    {
                        tg.value = true;
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
            grid.Reposition();

        }
        private void OnSlectSpiritChange(SysGuardVo vo, uint lvl)
        {
            curVo = vo;
            spiritName.text = vo.name;
            spiritIcon.SetItemIcon(vo.icon);
            curLv.text = lvl.ToString();
            // Tables are indexed by level minus one. For lvl 2, currIndex is 1, so the current
            // bonus is lvlup_attr[0] and the next is lvlup_attr[1]; at lvl 1 a localized word
            // replaces the current bonus. Attr rows hold the property at [0] and the value at [2].
            uint currIndex = lvl - 1;
            curAtt.text = currIndex > 0 ? VoUtils.RoleAttrFormat((PropertyConst)vo.lvlup_attr[(int)currIndex - 1][0], (ulong)vo.lvlup_attr[(int)currIndex - 1][2], false, true, false, "+") : LanguageManager.GetWord("GuardSpriteStrengView_100");

            // Max level once currIndex reaches the table length. The next-level and cost widgets
            // are hidden and the up button is disabled.
            if (currIndex >= vo.lvlup_attr.Length)
            {
                NGUITools.SetActive(nexLv, false);
                NGUITools.SetActive(nexAtt, false);
                autoBuy.SetActive(false);
                itemNum.transform.parent.gameObject.SetActive(false);
                goldNum.transform.parent.gameObject.SetActive(false);
                btn_up.label.text = LanguageManager.GetWord("GuardSpriteStrengView_200");
                btn_up.isEnabled = false;
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.lvlup_cost[(int)currIndex - 1][0]);
                itemIcon.SetItemIcon(item.icon);
                haveItem = true;
                needGold = 0;
            }
            else
            {
                NGUITools.SetActive(nexLv, true);
                NGUITools.SetActive(nexAtt, true);
                autoBuy.SetActive(true);
                itemNum.transform.parent.gameObject.SetActive(true);
                goldNum.transform.parent.gameObject.SetActive(true);
                btn_up.label.text = LanguageManager.GetWord("GuardSpriteStrengView_300");
                btn_up.isEnabled = true;
                nexAtt.text = VoUtils.RoleAttrFormat((PropertyConst)vo.lvlup_attr[currIndex][0], (ulong)vo.lvlup_attr[currIndex][2], false, true, false, "+");
                // Set before showItemCount, which reads it; cost rows hold the item id at [0] and
                // the count at [1].
                itemId = vo.lvlup_cost[currIndex][0];
                showItemCount();
                needGold = (int)vo.lvlup_cost_gold[currIndex];
                goldNum.text = needGold.ToString();
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
                itemIcon.SetItemIcon(item.icon);
            }
        }

        /// <summary>
        /// Looks up the guard's level in the model again, so a bag update uses the current level.
        /// Example: 7 held against 5 needed shows "7/5" in white and sets haveItem.
        /// </summary>
        private void showItemCount()
        {
            PGuard guard = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Find((PGuard kv) => { return kv.id == curVo.id; });
            uint currIndex = guard.lvl - 1u;

            int count = GoodsMode.Instance.getGoodsCountInBag(itemId);
            haveItem = count >= (int)curVo.lvlup_cost[currIndex][1];
            itemNum.text = count + "/" + curVo.lvlup_cost[currIndex][1];
            itemNum.color = haveItem ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
        }

        /// <summary>
        /// Checks gold first and returns if it falls short. With the item in the bag it requests
        /// with a second argument of 0. With auto-buy ticked it requests with 1 only after a
        /// purchase is confirmed. Otherwise it opens the guide for getting the item.
        /// </summary>
        private void OnUp(GameObject o)
        {
            if (!GoodsConst.isGoldEnough(needGold, null))
            {
                return;
            }
            if (haveItem)
            {
                GuardSpriteControl.Instance.ReqUp((byte)curVo.id, 0);
            }
            else if (autoBuy.value)
            {
                MallMode.Instance.ShowAutoBuyView(itemId, "GUARD_SPRITE_STRENG" + itemId, true, () =>
                {
                    GuardSpriteControl.Instance.ReqUp((byte)curVo.id, 1);
                }, null);
            }
            else
            {
                GoodsGuideToGetView.Instance.OpenTheView(itemId);
            }
        }

        public override void RegisterUpdateHandler()
        {
            GuardSpriteMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            GoodsMode.Instance.dataUpdated += GoodsDataUpdated;
        }

        /// <summary>
        /// Must undo exactly the subscriptions made in RegisterUpdateHandler.
        /// </summary>
        public override void CancelUpdateHandler()
        {
            GuardSpriteMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            GoodsMode.Instance.dataUpdated -= GoodsDataUpdated;
        }
        public void GoodsDataUpdated(object sender, int code)
        {
            if (code == GoodsMode.Instance.UPDATE_GOODS)
            {
                showItemCount();
            }
        }

        /// <summary>
        /// Rebuilds the rows and then re-applies the current selection with the model's new level,
        /// so labels and costs follow the upgrade.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object data)
        {
            if (code == GuardSpriteMode.UPDATE_GUARD_INFO)
            {
                InitSpirits();
                PGuard guard = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Find((PGuard kv) => { return kv.id == curVo.id; });
                OnSlectSpiritChange(curVo, guard.lvl);
            }
        }
    }
}
