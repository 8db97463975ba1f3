/*
 * Fills a scrolling grid with every wing in WingMode.WingChangeIdList and previews the chosen wing
 * in WingView. On open, initWingGrid builds or reuses one row per id and names the row after its
 * id. It greys out wings that are not in wingInfo.changeList and ticks the first row's toggle. The
 * toggle and go-button handlers later read the id back from that row name. curSeclectGoodsId holds
 * the current choice, which is passed to WingView.ChangeWing together with the wing's star from
 * WingMode.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Confirm;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingChangeView : BaseView<WingChangeView> {
        private UIScrollView scrollView;
        private UIGrid grid;
        private GameObject gridItemBase;
        public uint curSeclectGoodsId;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }

        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }

        protected override void Init()
        {
            scrollView = FindInChild<UIScrollView>("scrollView");
            grid = FindInChild<UIGrid>("scrollView/Grid");
            // Row template is the grid's first child, and it is cloned whenever there are more ids
            // than existing rows.
            gridItemBase = FindChild("scrollView/Grid/0");
        }

        protected override void HandleAfterOpenView()
        {
            initWingGrid();
            // Previews curSeclectGoodsId, which this method does not reset, so it keeps its last
            // value across openings.
            WingView.Instance.ChangeWing(this.curSeclectGoodsId, WingMode.Instance.GetWingStar(curSeclectGoodsId));
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            WingMode.Instance.dataUpdated += DataUpdated;
            GoodsMode.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            WingMode.Instance.dataUpdated -= DataUpdated;
            GoodsMode.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == (object)GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_GOODS)
            {

            }
        }

        private void initWingGrid() {
            List<uint> ids = WingMode.Instance.WingChangeIdList;
            SysEquipVo equipVo;
            SysWingChangeVo changeVo;
            for (int i = 0; i < ids.Count; i++)
            {
                GameObject item;
                // Rows are reused by index and only the shortfall is cloned. For example, 3
                // existing rows and 5 ids reuse rows 0 to 2 and clone two more from gridItemBase.
                if (i < grid.transform.childCount)
                {
                    item = grid.transform.GetChild(i).gameObject;
                }
                else
                {
                    item = NGUITools.AddChild(grid.gameObject, gridItemBase);
                }

                // The row name is the id as text. onGridItemSelectChange and onWingSourceClick
                // parse it back from the parent of the clicked child, so "item" and "btn_go" must
                // stay direct children of the row.
                item.name = ids[i].ToString();
                item.SetActive(true);
                equipVo = BaseDataMgr.instance.getEquipVo(ids[i]);
                changeVo = BaseDataMgr.instance.GetDataById<SysWingChangeVo>(ids[i]);


                GameObject icon = NGUITools.FindChild(item, "item");
                UILabel goodsName = NGUITools.FindInChild<UILabel>(item, "name");
                UILabel attrLab = NGUITools.FindInChild<UILabel>(item, "attr");
                UILabel sourceLab = NGUITools.FindInChild<UILabel>(item, "source");
                Button goBtn = NGUITools.FindInChild<Button>(item, "btn_go");

                ItemManager.Instance.InitItem(icon, ids[i], ItemType.Equip);
                goodsName.color = ColorConst.WHITE_COLOR;
                goodsName.text = ColorUtils.GetEquipColor(equipVo.color, equipVo.name);


                UIToggle toggle = icon.GetComponent<UIToggle>() as UIToggle;
                // The handler is assigned rather than added, so a reused row ends up with exactly
                // one handler.
                toggle.onStateChange = onGridItemSelectChange;

                bool isOwn = WingMode.Instance.wingInfo.changeList.Contains(ids[i]);
                UISprite itemBG = NGUITools.FindInChild<UISprite>(icon, "icon");
                itemBG.IsGray = !isOwn;
                if (!isOwn) {
                    goodsName.color = ColorConst.GRAY_COLOR;
                }

                // att parses to ints: the first picks the attribute name through
                // VoUtils.GetRoleAttr and the second is the amount shown.
                int[] attrs = StringUtils.GetStringToInt(changeVo.att);
                attrLab.text = string.Format(LanguageManager.GetWord("WingChangeView_100"), VoUtils.GetRoleAttr(attrs[0]), attrs[1]);
                sourceLab.text = string.Format("[1094e9]{0}[-]", changeVo.desc);

                goBtn.onClick = onWingSourceClick;
                // The go button shows only for a wing the player lacks whose direction is above
                // zero, and onWingSourceClick uses that direction as a UI guide id.
                goBtn.SetActive(!isOwn && changeVo.direction > 0);

                if (i == 0)
                {
                    // Only the first row is ticked as the default choice.
                    toggle.value = true;
                }
            }

            grid.Reposition();
        }


        void onGridItemSelectChange(bool state) {
            if (state) {
                // The toggle sits on the row's "item" child, so its parent's name is the wing id
                // written in initWingGrid.
                curSeclectGoodsId = uint.Parse(UIToggle.current.transform.parent.name);
                WingView.Instance.ChangeWing(this.curSeclectGoodsId, WingMode.Instance.GetWingStar(curSeclectGoodsId));
            }
        }

        void onWingSourceClick(GameObject go) {
            uint wingId = uint.Parse(go.transform.parent.name);
            SysWingChangeVo changeVo = BaseDataMgr.instance.GetDataById<SysWingChangeVo>(wingId);
            // Opens the UI guide entry stored in direction, then closes RoleView.
            UIGuideConst.openByUIGuideID(changeVo.direction);
            RoleView.Instance.CloseView();
        }

    }
}
