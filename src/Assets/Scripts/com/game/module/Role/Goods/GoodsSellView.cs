/*
 * Lets the player pick how many of the goods item selected in GoodsView to sell, shows the total
 * price, and sends the sale request to the server. The selected goods are not stored here. Each
 * handler reads Singleton<GoodsView>.Instance.currentGoods again, so that selection must stay set
 * while this view is open. Opening resets the count to 1 through showGoodsDetail. The plus, minus
 * and all buttons change currentSellCount, and updateSellCount redraws each change.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Com.Game.Utils;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Role.Goods {

    /// <summary>
    /// 物品出售
    /// </summary>
    public class GoodsSellView : BaseView<GoodsSellView>
    {
        public override string url
        {
            get
            {
                return "UI/Bag/GoodsSellView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        Button closeButton;
        UILabel lblGoodsName;
        UILabel lblGoodsCount;
        UILabel lblSellCount;
        UILabel lblPrice;
        Button btnSubtract;
        Button btnAdd;
        Button btnAll;
        UILabel lblSellTotal;
        Button btnSell;
        ItemContainer iconContainer;
        /// <summary>
        /// Count to sell. It starts at 1 and is reset to 1 each time the details are shown.
        /// </summary>
        ushort currentSellCount = 1;

      protected override void Init()
        {
            closeButton = FindInChild<Button>("btn_close");
            if (closeButton != null)
            {
                // Subscribes the GameObject overload of CloseView defined below.
                closeButton.onClick += CloseView;
            }
            // A click on the background also closes the view.
            FindInChild<UIWidgetContainer>("background/background").onClick += CloseView;

            lblGoodsName = FindInChild<UILabel>("background/lblGoodsName");
            lblGoodsCount = FindInChild<UILabel>("background/lblGoodsCount");
            lblSellCount = FindInChild<UILabel>("sell_count/Label");
            lblPrice = FindInChild<UILabel>("background/price/lblPrice");
            btnSubtract = FindInChild<Button>("btn_subtract");
            btnAdd = FindInChild<Button>("btn_add");
            btnAll = FindInChild<Button>("btn_all");
            lblSellTotal = FindInChild<UILabel>("background/lblSellTotal");
            btnSell = FindInChild<Button>("btn_sell");
            var sIcon = FindInChild<Transform>("background/sprite_icon").gameObject;
            iconContainer = sIcon.AddMissingComponent<ItemContainer>();
            iconContainer.initContainer();

            btnAll.onClick += onAllClicked;
            btnAdd.onClick += onAddSellValueClicked;
            btnSubtract.onClick += onSubtractSellValueClicked;
            btnSell.onClick += onSellClicked;
        }

        private void onAllClicked(GameObject go)
        {
            // Selects the whole stack: with 12 in the bag, the label reads 12/12.
            currentSellCount = Singleton<GoodsView>.Instance.currentGoods.count;
            updateSellCount();
        }

        private void CloseView(GameObject go)
        {
            CloseView();
        }

        private void onAddSellValueClicked(GameObject go)
        {
            ushort goodsCount = Singleton<GoodsView>.Instance.currentGoods.count;
            currentSellCount++;
            // Clamped to the stack size, so at 12/12 pressing plus leaves the count at 12.
            currentSellCount = currentSellCount > goodsCount ? goodsCount : currentSellCount;
            updateSellCount();
        }

        private void onSubtractSellValueClicked(GameObject go)
        {
            ushort goodsCount = Singleton<GoodsView>.Instance.currentGoods.count;
            currentSellCount--;
            // Decrementing from 1 gives 0, which is raised back to 1, so minus keeps at least one
            // item selected.
            currentSellCount = currentSellCount <= 0 ? (ushort)1 : currentSellCount;
            updateSellCount();
        }

        private void onSellClicked(GameObject go)
        {
            //向服务器发送卖出请求
            if (currentSellCount == 0)
            {
                return;
            }
            // Sends only when the chosen count does not exceed the stack held in GoodsView.
            if (currentSellCount <= Singleton<GoodsView>.Instance.currentGoods.count)
            {
                System.IO.MemoryStream stream = new System.IO.MemoryStream();
                // Serializes the goods instance id and the count. The two 5s passed to send match
                // the Module_5 write_5_5 message used to build this payload.
                Proto.Module_5.write_5_5(stream, Singleton<GoodsView>.Instance.currentGoods.id, currentSellCount);
                global::com.game.AppNet.gameNet.send(stream, 5, 5);
                // A waiting view is scheduled with the sell button passed in. This view closes at
                // once, without waiting for the server's reply.
                Singleton<WaitingView>.Instance.DelayOpenView(new Button[] { btnSell });
                CloseView();
            }
        }

        public void updateSellCount()
        {
            // Returns early when Init has not yet found the label, or when no goods are selected
            // in GoodsView.
            if (lblSellCount == null || Singleton<GoodsView>.Instance.currentGoods == null)
            {
                return;
            }
            // Shows the chosen count over the count held, for example 3/12.
            lblSellCount.text = string.Format("{0}/{1}", currentSellCount, Singleton<GoodsView>.Instance.currentGoods.count.ToString());
            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<GoodsView>.Instance.currentGoods.goodsId);
            // Total is the count times the unit price from the item table: 3 items at price 20
            // show 60.
            lblSellTotal.text = (currentSellCount * sysItemVo.price).ToString();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            var goods = Singleton<GoodsView>.Instance.currentGoods;
            if (goods != null)
            {
                showGoodsDetail(goods);
            }
            updateSellCount();
        }

        private void showGoodsDetail(PCustomDataType.PGoods goods)
        {
            SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.goodsId);
            lblGoodsName.text = sysItemVo.name;
            lblGoodsCount.text = LanguageManager.GetWord("GoodsSellView_100") + ColorConst.GreenHighText(goods.count.ToString()) + LanguageManager.GetWord("GoodsSellView_200");
            lblPrice.text = sysItemVo.price.ToString();
            // Passes the item table id and the owned goods instance id. The instance id is the
            // same one later sent in the sell request.
            iconContainer.setGoods((uint)sysItemVo.id, Singleton<GoodsView>.Instance.currentGoods.id, true);
            iconContainer.updateGoodsSprite();
            currentSellCount = 1;
            // HandleAfterOpenView calls updateSellCount again right after this, drawing the same
            // values.
            updateSellCount();
        }
   }
}
