/*
 * Shows the goods a selectable gift offers and lets the player pick one of them.
 * RequestGiftContent stores the gift's id, goods id, name and count, shows the waiting view and
 * asks GoodsControl for the contents. OpenView takes the list of goods id and count pairs and
 * opens the window. Init builds one row per pair from a hidden template, HandleAfterOpenView fills
 * the rows, and a row's open button asks for confirmation before sending SelectGiftOpen with the
 * chosen goods and the stored gift id and count. The list and the name must be set before Init,
 * which reads both.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Waiting;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.Public.Confirm;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    class SelectGiftView : BaseView<SelectGiftView>
    {

        /// <summary>
        /// Gift data kept from RequestGiftContent: giftId and giftNum go back with the player's
        /// choice in OpenOnClick, and giftName becomes the title in Init.
        /// </summary>
        private uint giftId = 0;
        private uint giftGoodsId=0;
        private String giftName; 
        private uint giftNum = 0;

        /// <summary>
        /// Choices as goods id (key) and count (val). OpenView sets this before the base open so
        /// that Init can read its Count.
        /// </summary>
        List<PCustomDataType.PKeyValue> goodsIds;

        List<Transform> GoodsList;
        private UIScrollView ScrollView;
        private UIGrid GoodsGrid;
        UnityEngine.GameObject shopItem;

        private UILabel title;
        public override string url
        {
            get { return "UI/Bag/SelectGiftView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

       

        protected override void Init()
        {
  
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
            ScrollView = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
            GoodsGrid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            shopItem = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
            title = FindInChild<UILabel>("bg/title/label");
            title.text = giftName;
            GoodsList = new List<Transform>();
            shopItem.SetActive(false);
            // Delegate.Combine keeps any handlers already on onReposition and adds
            // ScrollView.ResetPosition, so each repositioning of the grid also resets the scroll
            // view.
            GoodsGrid.onReposition = (UIGrid.OnReposition)System.Delegate.Combine(GoodsGrid.onReposition, new UIGrid.OnReposition(ScrollView.ResetPosition));
            // Rows are clones of the hidden template, one per entry, so GoodsList.Count equals
            // goodsIds.Count and updateItemInfo can index both lists with the same index.
            for (int i = 0; i < goodsIds.Count; i++)
            {
               GameObject itemChild= NGUITools.AddChild(GoodsGrid.gameObject, shopItem.gameObject);
               itemChild.SetActive(true);
               GoodsList.Add(itemChild.GetComponent<Transform>());
            }
        }



        protected override void HandleAfterOpenView()
        {
            updateItemInfo();
        }
        public void OpenView(List<PCustomDataType.PKeyValue> goodsList)
        {
            goodsIds = goodsList;
            base.OpenView();  
        }
        public void RequestGiftContent(uint goodsId,uint id,uint num,String goodsName)
        {
            giftGoodsId = goodsId;
            giftId = id;
            giftName = goodsName;
            giftNum = num;
            Singleton<WaitingView>.Instance.OpenView();
            Singleton<GoodsControl>.Instance.RequestGiftContent(goodsId, num);
        }
        public override void RegisterUpdateHandler()
        {
        }
        public override void CancelUpdateHandler()
        {
        }
        public override void DataUpdated(object sender, int code)
        {
        }




        private void updateItemInfo()
        {
            for (int i = 0; i < GoodsList.Count; i++)
            {
                // GoodsList was built from goodsIds in Init, so row i shows entry i as long as the
                // list is not replaced after Init.
                updateGoodsInfo(GoodsList[i], goodsIds[i].key,goodsIds[i].val);
            }
        }

        private void updateGoodsInfo(Transform item, uint goodsId, uint count)
        {
              // AddMissingComponent reuses an ItemContainer already on the row's item child or
              // adds one. The row's goods id is stored there for OpenOnClick to read.
              ItemContainer item_s= NGUITools.AddMissingComponent<ItemContainer>(item.Find("item").gameObject).initContainer();
                item_s.setGoods(goodsId,0,true);
                item_s.updateGoodsSprite();
                item_s.setItemCount(count, true, false);
                NGUITools.FindInChild<Button>(item.gameObject, "btn_open").onClick = OpenOnClick;
                string color=string.Empty;
                Color colorV;
                // The first out value becomes the label's text and the second its color.
                GoodsConst.GetNameColor(goodsId, out color, out colorV);
                UILabel labelView= item.Find("mz").GetComponent<UILabel>();
            labelView.text =color;
            labelView.color = colorV;
        }



        private void OpenOnClick(GameObject go)
        {
          // go is the row's btn_open button, so its parent is the row, and the row's item child
          // holds the goods id set in updateGoodsInfo.
          ItemContainer currentClickGoodsItem= go.transform.parent.Find("item").gameObject.GetComponent<ItemContainer>();
              // Equipment names come from the SysEquipVo table and all other goods from SysItemVo.
              bool bl= GoodsConst.IsEquip(currentClickGoodsItem.GoodsId);
              string name=string.Empty;
              if (bl)
              {
                  global::com.game.data.SysEquipVo itemVo = (BaseDataMgr.instance.GetDataById<SysEquipVo>(currentClickGoodsItem.GoodsId));
                  name = itemVo.name;
              }
              else
              {
                  global::com.game.data.SysItemVo itemVo = (BaseDataMgr.instance.GetDataById<SysItemVo>(currentClickGoodsItem.GoodsId));
                  name = itemVo.name;
              }
              ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("SelectGiftView_100"), name), "OK_CANCEL", new ClickCallback(() =>
              {
                  Singleton<WaitingView>.Instance.OpenView();
                  // Runs only when the player confirms; the choice is sent with the stored gift id
                  // and count.
                  Singleton<GoodsControl>.Instance.SelectGiftOpen(currentClickGoodsItem.GoodsId, giftId, giftNum);
              }), NGUIText.Alignment.Automatic);
        }



        private void OnCloseClick(GameObject go)
        {
            CloseView();
        }

    }
   
}
