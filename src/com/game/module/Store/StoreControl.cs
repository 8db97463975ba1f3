/*
 * Connects the shop module to the network. It sends the info, buy and refresh requests for a shop
 * type, and it turns the matching server replies into StoreMode updates or error messages.
 * NetListener registers the three reply handlers and also fills StoreMode's per-shop talk lines
 * from the store table.
 */
namespace com.game.module.Store
{
    using com.game.consts;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.net;
    using com.net.interfaces;
    using PCustomDataType;
    using Proto;
    using System.Collections.Generic;
    using System.IO;

    public class StoreControl : BaseControl<StoreControl>
    {
        protected override void NetListener()
        {
            // The keys 1289 to 1291 equal 5 × 256 plus 9, 10 and 11, the same module and command
            // pairs that the send calls below use.
            AppNet.main.addCMD("1289", new NetMsgCallback(this.Fun_5_9));
            AppNet.main.addCMD("1290", new NetMsgCallback(this.Fun_5_10));
            AppNet.main.addCMD("1291", new NetMsgCallback(this.Fun_5_11));
            Singleton<StoreMode>.Instance.InitSayContent();
        }

        /// <summary>
        /// Buy reply. A non-zero code only shows the error; on success StoreMode lowers the bought
        /// slot's stock and announces the purchase.
        /// </summary>
        private void Fun_5_10(INetData data)
        {
            GoodsBuyShopGoodsMsg_5_10 msg = new GoodsBuyShopGoodsMsg_5_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<StoreMode>.Instance.UpdateBuy((StoreShopConst.StoreType) msg.type, msg.pos);
        }

        /// <summary>
        /// Refresh reply. It only reports errors and changes nothing in StoreMode here.
        /// </summary>
        private void Fun_5_11(INetData data)
        {
            GoodsRefreshShopMsg_5_11 msg = new GoodsRefreshShopMsg_5_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// Shop info reply, read with no code check. Its money type, money and refresh count become
        /// the shop's RefreshVo fields.
        /// </summary>
        private void Fun_5_9(INetData data)
        {
            GoodsShopInfoMsg_5_9 msg = new GoodsShopInfoMsg_5_9();
            msg.read(data.GetMemoryStream());
            List<PShopItem> items = msg.items;
            Singleton<StoreMode>.Instance.UpdateStoreItems((StoreShopConst.StoreType) msg.type, items, msg.moneyType, msg.money, msg.refreshCount);
        }

        public void GetStoreInfo(StoreShopConst.StoreType storeType)
        {
            MemoryStream ms = new MemoryStream();
            Module_5.write_5_9(ms, (byte) storeType);
            AppNet.gameNet.send(ms, 5, 9);
        }

        public void RefreshStore(byte storeType)
        {
            MemoryStream ms = new MemoryStream();
            Module_5.write_5_11(ms, storeType);
            AppNet.gameNet.send(ms, 5, 11);
        }

        /// <summary>
        /// pos is the 1-based slot position, the same value UpdateBuy later reads as items[pos -
        /// 1].
        /// </summary>
        public void BuyGoods(byte storeType, byte pos, uint goodsId)
        {
            MemoryStream ms = new MemoryStream();
            Module_5.write_5_10(ms, storeType, pos, goodsId);
            AppNet.gameNet.send(ms, 5, 10);
        }
    }
}
