/*
 * Runs an embedded guard-upgrade panel. It lists the player's active guards sorted by id and shows
 * the selected guard's current and next-level attribute bonus along with the item and gold cost.
 * Upgrade requests go out through GuardSpriteControl. Selecting a row runs OnSlectSpiritChange,
 * which fills the detail labels and the cost state (itemId, haveItem, needGold, isCanUp) that OnUp
 * reads later. In auto-upgrade, isAutoUp stays set and each upgrade-result event calls OnUp again.
 * The chain ends when a result fails, max level is reached, gold or items run short, the player
 * stops or picks another guard, or the view closes; SetButton derives the button set from isAutoUp
 * and isCanUp.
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
    class GuardSpriteStrengNewView : BaseView<GuardSpriteStrengNewView>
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
        private Button btn_autoup;
        private Button btn_stop;
        /// <summary>
        /// True while an auto-upgrade chain is running; every path that ends the chain clears it
        /// and then calls SetButton.
        /// </summary>
        private bool isAutoUp;
        /// <summary>
        /// False when the selected guard has no next level; set only by OnSlectSpiritChange.
        /// </summary>
        private bool isCanUp;
        /// <summary>
        /// Config of the selected guard; the upgrade request, the item count and the refresh
        /// handlers all read its id.
        /// </summary>
        private SysGuardVo curVo;
        /// <summary>
        /// Whether the bag holds enough of the next-level item; forced true at max level so OnUp
        /// never takes the purchase paths there.
        /// </summary>
        private bool haveItem;
        private uint itemId;
        /// <summary>
        /// Gold cost of the next level, checked first in OnUp; it is 0 at max level.
        /// </summary>
        private int needGold;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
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

            btn_autoup = FindInChild<Button>("btn_autoup");
            btn_autoup.onClick = OnAutoUp;

            btn_stop = FindInChild<Button>("btn_stop");
            btn_stop.onClick = OnStop;
        }

        /// <summary>
        /// Only stops further requests; a request already sent still returns a result, and
        /// DataUpdatedWithParam then ignores it because isAutoUp is false.
        /// </summary>
        private void OnStop(GameObject go)
        {
            isAutoUp = false;
            SetButton();
        }
        /// <summary>
        /// The flag is set before OnUp so that its failure paths clear it and SetButton shows the
        /// stop button right away.
        /// </summary>
        private void OnAutoUp(GameObject go)
        {
            isAutoUp = true;
            OnUp(go);
        }
        /// <summary>
        /// Clearing the flag here keeps a late upgrade result from sending another request after
        /// the panel closes.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            isAutoUp = false;
        }

        /// <summary>
        /// Auto on shows only stop; auto off at a level that can rise shows up and auto-up; auto
        /// off at max level shows up disabled and hides auto-up.
        /// </summary>
        private void SetButton()
        {
            btn_up.SetActive(!isAutoUp);
            btn_up.isEnabled = isCanUp;

            btn_autoup.SetActive(!isAutoUp && isCanUp);
            btn_stop.SetActive(isAutoUp);
        }

        protected override void HandleAfterOpenView()
        {
            InitSpirits();
            SetButton();
        }

        /// <summary>
        /// Sorts the mode's activeList in place by id, so the row order matches id order. Rows are
        /// children named "0", "1", … and are found by that name. A missing row is cloned from the
        /// last existing row found. The loop runs to the larger of the child count and the guard
        /// count, so surplus rows are hidden.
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
                    // The handler captures this refresh's vo and lvl; after a level change they
                    // stay stale until InitSpirits runs again on the next guard-info update.
                    tg.onStateChange = (UIToggle.OnStateChange)((bool state) =>
                    {
                        if (state && UIToggle.current == tg)
                        {
                            OnSlectSpiritChange(vo, lvl);
                        }
                    });
                    // While curVo is still null, every row passes this test; after a selection
                    // sets curVo, only the row with the same id is switched on again.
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
        /// <summary>
        /// Picking a different guard ends auto mode. Re-applying the same guard after an upgrade,
        /// as DataUpdatedWithParam does, keeps the chain running.
        /// </summary>
        private void OnSlectSpiritChange(SysGuardVo vo, uint lvl)
        {
            if (curVo != vo)
            {
                isAutoUp = false;
            }
            curVo = vo;
            spiritName.text = vo.name;
            spiritIcon.SetItemIcon(vo.icon);
            curLv.text = lvl.ToString();
            // Level-up tables are indexed by level minus one. Entry [currIndex] upgrades from lvl,
            // and entry [currIndex - 1] is the bonus already gained. Example: lvl 3 gives
            // currIndex 2, so the current bonus comes from lvlup_attr[1] and the next from
            // lvlup_attr[2]. At lvl 1 a localized word is shown instead. Inside each attr row, [0]
            // is the property and [2] the value.
            uint currIndex = lvl - 1;
            curAtt.text = currIndex > 0 ? VoUtils.RoleAttrFormat((PropertyConst)vo.lvlup_attr[(int)currIndex - 1][0], (ulong)vo.lvlup_attr[(int)currIndex - 1][2], false, true, false, "+") : LanguageManager.GetWord("GuardSpriteStrengNewView_100");

            // Max level once currIndex reaches the table length: with 10 attr rows, level 11 shows
            // no next level, hides the cost and disables upgrading.
            if (currIndex >= vo.lvlup_attr.Length)
            {
                isCanUp = false;
                NGUITools.SetActive(nexLv, false);
                NGUITools.SetActive(nexAtt, false);
                autoBuy.SetActive(false);
                itemNum.transform.parent.gameObject.SetActive(false);
                goldNum.transform.parent.gameObject.SetActive(false);
                btn_up.label.text = LanguageManager.GetWord("GuardSpriteStrengNewView_200");
                SetButton();
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.lvlup_cost[(int)currIndex - 1][0]);
                itemIcon.SetItemIcon(item.icon);
                haveItem = true;
                needGold = 0;
            }
            else
            {
                isCanUp = true;
                NGUITools.SetActive(nexLv, true);
                NGUITools.SetActive(nexAtt, true);
                autoBuy.SetActive(true);
                itemNum.transform.parent.gameObject.SetActive(true);
                goldNum.transform.parent.gameObject.SetActive(true);
                btn_up.label.text = LanguageManager.GetWord("GuardSpriteStrengNewView_300");
                SetButton();
                nexAtt.text = VoUtils.RoleAttrFormat((PropertyConst)vo.lvlup_attr[currIndex][0], (ulong)vo.lvlup_attr[currIndex][2], false, true, false, "+");
                // itemId must be set before showItemCount, which reads it; each cost row holds the
                // item id at [0] and the count at [1].
                itemId = vo.lvlup_cost[currIndex][0];
                showItemCount();
                needGold = (int)vo.lvlup_cost_gold[currIndex];
                goldNum.text = needGold.ToString();
                var item = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId);
                itemIcon.SetItemIcon(item.icon);
            }
        }

        /// <summary>
        /// Re-reads the level from the model rather than from a parameter, so a bag update uses the
        /// current level. Example: 3 in the bag against a need of 5 shows "3/5" in red and leaves
        /// haveItem false.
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
        /// Checks gold first, then items. With the item in the bag it requests with a second
        /// argument of 0. With auto-buy ticked it opens the purchase view and requests with 1 only
        /// on confirm. Otherwise it ends auto mode and opens the item-source guide. Each stop path
        /// clears isAutoUp.
        /// </summary>
        private void OnUp(GameObject o)
        {
            if (!GoodsConst.isGoldEnough(needGold, null))
            {
                isAutoUp = false;
                SetButton();
                return;
            }
            if (haveItem)
            {
                GuardSpriteControl.Instance.ReqUp((byte)curVo.id, 0);
                SetButton();
            }
            else if (autoBuy.value)
            {
                MallMode.Instance.ShowAutoBuyView(itemId, "GUARD_SPRITE_STRENG" + itemId, true, () =>
                {
                    GuardSpriteControl.Instance.ReqUp((byte)curVo.id, 1);
                    SetButton();
                }, ()=> 
                {
                    isAutoUp = false;
                    SetButton();
                });
            }
            else
            {
                isAutoUp = false;
                SetButton();
                GoodsGuideToGetView.Instance.OpenTheView(itemId);
            }
        }

        public override void RegisterUpdateHandler()
        {
            GuardSpriteMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            GoodsMode.Instance.dataUpdated += GoodsDataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            GuardSpriteMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            GoodsMode.Instance.dataUpdated -= GoodsDataUpdated;
        }
        /// <summary>
        /// Skipped when the guard is at max level, where the cost row is hidden and no next-level
        /// count applies.
        /// </summary>
        public void GoodsDataUpdated(object sender, int code)
        {
            if (code == GoodsMode.Instance.UPDATE_GOODS && isCanUp)
            {
                showItemCount();
            }
        }

        /// <summary>
        /// A guard-info update rebuilds the list and re-applies the selection with the model's new
        /// level. Re-applying the selection refreshes isCanUp before the next auto step is decided.
        /// </summary>
        public void DataUpdatedWithParam(object sender, int code, object data)
        {
            if (code == GuardSpriteMode.UPDATE_GUARD_INFO)
            {
                InitSpirits();
                PGuard guard = Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Find((PGuard kv) => { return kv.id == curVo.id; });
                OnSlectSpiritChange(curVo, guard.lvl);
            }
            else if (code == GuardSpriteMode.UPDATE_UPGRADE_RESULT)
            {
                if (isAutoUp)
                {
                    bool isSucess = (bool)data;
                    // btn_up.isEnabled mirrors isCanUp from the last refresh, so reaching max
                    // level ends the chain here.
                    if(!isSucess || btn_up.isEnabled == false)
                    {
                        isAutoUp = false;
                        SetButton();
                        return;
                    }
                }

                if (isAutoUp)
                {
                    OnUp(null);
                }
            }
        }
    }
}
