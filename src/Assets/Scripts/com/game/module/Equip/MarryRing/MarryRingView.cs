/*
 * Popup listing the rings in MarryRingMode's ring list; clicking one requests wearing it from the
 * ring bag and closes the popup. showWindow reuses existing rows by index, clones the hidden
 * template row for extra rings, hides surplus rows and repositions the grid. Each row's name
 * carries the goods id, which clickItem parses back. Init sizes and places the background and
 * shows the strengthen button depending on whether function MARRY_DEVELOP_ID_229 is open.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.module.test;
using com.game.consts;
using PCustomDataType;
using com.game.manager;
using Com.Game.Module.Equip;
using com.game.Public.Message;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingView : BaseView<MarryRingView>
    {
        public override string url
        {
            get
            {
                return "UI/Equip/MarryRingView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private GameObject itemObj;

        private UIScrollView scrollView;

        private UIGrid grid;

        private UISprite bg;

        /// <summary>
        /// Rows cloned from itemObj and kept across refreshes; row i always shows ring i.
        /// </summary>
        private List<GameObject> listItemObjs = new List<GameObject>();
        private Button btn_stren;
        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("mask").onClick = (GameObject click) =>
            {
                CloseView();
            };

            this.FindInChild<Button>("btn_close").onClick = (GameObject click) =>
            {
                CloseView();
            };

            this.scrollView = this.FindInChild<UIScrollView>("window/ScrollView");
            this.grid = this.FindInChild<UIGrid>("window/ScrollView/Grid");
            this.bg = this.FindInChild<UISprite>("window/bg");
            // The first grid child serves as the template and is hidden; it is never added to
            // listItemObjs.
            this.itemObj = this.FindChild("window/ScrollView/Grid/1");
            listItemObjs.Clear();
            itemObj.SetActive(false);
            this.btn_stren = this.FindInChild<Button>("btn_streng");
            btn_stren.onClick = (GameObject click) =>
            {
              
                // Closes every open view, then opens the UI guide entry with id 227.
                ViewManager.CloseAllView(false, null);
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(227, null);
            };

            // With the button, the background is 473 high at y -16; without it, 415 high at y 4.
            // The x and z positions are kept.
            Vector3 pos = bg.transform.localPosition;
            //精铸
            if (GameConfig.isFuncOpen((uint)FunctionOpenDef.MARRY_DEVELOP_ID_229))
            {
                bg.SetDimensions(266, 473);
                Vector3 newPos = new Vector3(pos.x, -16, pos.z);
                bg.transform.localPosition = newPos;
                btn_stren.SetActive(true);
            }
            else
            {
                bg.SetDimensions(266, 415);
                Vector3 newPos = new Vector3(pos.x, 4, pos.z);
                bg.transform.localPosition = newPos;
                btn_stren.SetActive(false);
            }
        }
        protected override void HandleAfterOpenView()
        {
            showWindow();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryRingMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryRingMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only model code 1 rebuilds the list.
            if (code == 1)
            {
                showWindow();
            }
        }
        private void showWindow()
        {
            List<PGoods> rings = Singleton<MarryRingMode>.Instance.MarryRingList;
            int count = rings.Count;
            int itemCount = listItemObjs.Count;
            // Example: with 2 rows and 3 rings, rows 0 and 1 are refilled and a third row is
            // cloned. With 1 ring, row 0 is refilled and row 1 is hidden. With no rows and no
            // rings nothing runs.
            if (itemCount > 0 || count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (i >= itemCount)
                    {
                        GameObject item = NGUITools.AddChild(this.grid.gameObject, itemObj);
                        listItemObjs.Add(item);
                        initItem(item, rings[i]);
                    }
                    else
                    {
                        initItem(listItemObjs[i], rings[i]);
                    }
                }
                if (itemCount > count)
                {
                    for (int i = count; i < itemCount; i++)
                    {
                        listItemObjs[i].SetActive(false);
                    }
                }

                this.grid.Reposition();
            }
        }

        /// <summary>
        /// Assigning onClick replaces any earlier handler, so a refilled row keeps a single click
        /// handler.
        /// </summary>
        private void initItem(GameObject ringObj, PGoods goods)
        {
            ringObj.SetActive(true);
            ringObj.name = goods.id.ToString();
            //图标
            GameObject icobj = ringObj.FindChild("ic");

            ItemContainer continer = icobj.AddMissingComponent<ItemContainer>().initContainer();
            continer.equiptTipsState = EquiptTipsState.EquipListShow;
            continer.setGoods(goods.goodsId, 0U, true);
            continer.updateGoodsSprite();

            UILabel name = ringObj.FindInChild<UILabel>("name");
            string nameStr;
            Color nameColor;
            GoodsConst.GetNameColor(goods.goodsId, out nameStr, out nameColor);
            name.text = nameStr;
            name.color = nameColor;

            ringObj.GetComponent<Button>().onClick = clickItem;
        }

        private void clickItem(GameObject go)
        {
            // go.name holds the goods id written by initItem; it is passed with the ring bag type
            // and 1.
            uint id = uint.Parse(go.name);
            Singleton<Equip1Control>.Instance.requestTakeOnEquip(id, (int)BasePackTypeDef.BAG_TYPE_PACK_MARRY_RING, 1);
            Singleton<MarryRingView>.Instance.CloseView();

        }
    }
}
