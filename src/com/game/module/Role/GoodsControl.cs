using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game;
using com.game.module.test;
using com.game.module.Warehouse;
using com.game.Public.Message;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The goods requests of the bag, and the replies that fill GoodsMode: goods info (5_1) and
    /// deletes (5_2) of the bag stores, opened slots (5_16) and attribute pills (5_27, 5_28); the
    /// results of using (5_3, 5_4), selling (5_5), combining (5_8), tidying (5_17) and the gifts
    /// (5_21, 5_25, 5_26): a refusal shows its error, goods given show in the new-items alert. The
    /// warehouse's replies go to WarehouseMode, the card store's to CardMode, the pet equipment's
    /// (5_1; a count of 0 takes a piece out) to TrumpEquipMode; other stores belong to their own
    /// controls.
    /// </summary>
    public class GoodsControl : BaseControl<GoodsControl>
    {
        private const byte Store = 3;
        /// <summary>True until the first bag list of goods (5_1) has been taken in, so that login's list shows no new-item notices.</summary>
        public bool isFirstUpdateGoodsInfo = true;

        protected override void NetListener()
        {
            AppNet.main.addCMD("1281", Fun_5_1);
            AppNet.main.addCMD("1282", Fun_5_2);
            AppNet.main.addCMD("1296", Fun_5_16);
            AppNet.main.addCMD("1308", Fun_5_28);
            AppNet.main.addCMD("1283", Fun_5_3);
            AppNet.main.addCMD("1284", Fun_5_4);
            AppNet.main.addCMD("1285", Fun_5_5);
            AppNet.main.addCMD("1288", Fun_5_8);
            AppNet.main.addCMD("1297", Fun_5_17);
            AppNet.main.addCMD("1301", Fun_5_21);
            AppNet.main.addCMD("1305", Fun_5_25);
            AppNet.main.addCMD("1306", Fun_5_26);
            AppNet.main.addCMD("1307", Fun_5_27);
        }

        /// <summary>A reply ends the wait of its request; a refusal shows its error.</summary>
        private static bool Failed(ushort code)
        {
            Singleton<WaitingView>.Instance.CloseView();
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
            }
            return code != 0;
        }

        private static void ShowNewGoods(List<PKeyValue> goods)
        {
            if (goods.Count == 0) return;
            Singleton<CommonNewItemsAlertView>.Instance.addPKeyValueList(goods);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        /// <summary>The goods used: the detail window closes; what the use gave shows.</summary>
        private void Fun_5_3(INetData data)
        {
            GoodsUseMsg_5_3 msg = new GoodsUseMsg_5_3();
            msg.read(data.GetMemoryStream());
            if (Failed(msg.code)) return;
            Singleton<GoodsDetailView>.Instance.CloseView();
            ShowNewGoods(msg.rewardGoods);
        }

        private void Fun_5_4(INetData data)
        {
            GoodsBatchUseMsg_5_4 msg = new GoodsBatchUseMsg_5_4();
            msg.read(data.GetMemoryStream());
            if (Failed(msg.code)) return;
            Singleton<GoodsDetailView>.Instance.CloseView();
            ShowNewGoods(msg.rewardGoods);
        }

        /// <summary>The goods sold: the detail window closes (the bag's count comes with 5_1).</summary>
        private void Fun_5_5(INetData data)
        {
            GoodsSaleMsg_5_5 msg = new GoodsSaleMsg_5_5();
            msg.read(data.GetMemoryStream());
            if (Failed(msg.code)) return;
            Singleton<GoodsDetailView>.Instance.CloseView();
        }

        /// <summary>The goods combined: the combine window closes and the new goods show.</summary>
        private void Fun_5_8(INetData data)
        {
            GoodsCombineMsg_5_8 msg = new GoodsCombineMsg_5_8();
            msg.read(data.GetMemoryStream());
            if (Failed(msg.code)) return;
            Singleton<GoodsComposeView>.Instance.CloseView();
            ShowNewGoods(new List<PKeyValue> { new PKeyValue { key = msg.goodsId, val = msg.num } });
        }

        /// <summary>Tidied: the goods in their new slots come with 5_1.</summary>
        private void Fun_5_17(INetData data)
        {
            GoodsTidyMsg_5_17 msg = new GoodsTidyMsg_5_17();
            msg.read(data.GetMemoryStream());
            Failed(msg.code);
        }

        /// <summary>Goods that the server gives with a popup.</summary>
        private void Fun_5_21(INetData data)
        {
            GoodsRewardPopUpMsg_5_21 msg = new GoodsRewardPopUpMsg_5_21();
            msg.read(data.GetMemoryStream());
            foreach (PKeyValue64 goods in msg.reward)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goods.key, goods.val);
            }
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }

        /// <summary>The choose-one gift opened: its window closes.</summary>
        private void Fun_5_25(INetData data)
        {
            GoodsOpenAsOneWishGiftMsg_5_25 msg = new GoodsOpenAsOneWishGiftMsg_5_25();
            msg.read(data.GetMemoryStream());
            if (Failed(msg.code)) return;
            Singleton<SelectGiftView>.Instance.CloseView();
        }

        /// <summary>What a choose-one gift offers: its window opens with them.</summary>
        private void Fun_5_26(INetData data)
        {
            GoodsShowWishGiftGoodsMsg_5_26 msg = new GoodsShowWishGiftGoodsMsg_5_26();
            msg.read(data.GetMemoryStream());
            if (Failed(msg.code)) return;
            Singleton<SelectGiftView>.Instance.OpenView(msg.list);
        }

        private void Fun_5_27(INetData data)
        {
            GoodsAttrFruitMsg_5_27 msg = new GoodsAttrFruitMsg_5_27();
            msg.read(data.GetMemoryStream());
            GoodsMode.Instance.UpdateAttrFruit(msg.list);
        }

        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            if (GoodsMode.Instance.IsBagStore(msg.repos))
            {
                GoodsMode.Instance.UpdateGoodsInfo(msg.repos, msg.goodsInfo);
                isFirstUpdateGoodsInfo = false;
                List<PGoods> souls = msg.goodsInfo.FindAll(g => com.game.consts.GoodsConst.isSoulStar(g.goodsId));
                if (souls.Count > 0) Singleton<com.game.module.SoulStar.SoulStarMode>.Instance.updateSoulList(souls);
            }
            else if (msg.repos == com.game.consts.GoodsConst.REPOS_CARD)
            {
                Singleton<Com.Game.Module.Card.CardMode>.Instance.updateItems(msg.goodsInfo);
            }
            else if (msg.repos == com.game.consts.GoodsConst.REPOS_PETEQUIP)
            {
                Singleton<Com.Game.Module.Trump.TrumpEquipMode>.Instance.UpdateGoodsInfo(msg.goodsInfo);
            }
        }

        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (GoodsMode.Instance.IsBagStore(msg.repos))
            {
                GoodsMode.Instance.DeleteGoods(msg.repos, msg.id);
                Singleton<com.game.module.SoulStar.SoulStarMode>.Instance.deleteItems(msg.id);
            }
            else if (msg.repos == Store)
            {
                Singleton<WarehouseMode>.Instance.DeleteGoods(msg.id);
            }
            else if (msg.repos == com.game.consts.GoodsConst.REPOS_CARD)
            {
                Singleton<Com.Game.Module.Card.CardMode>.Instance.deleteItems(msg.id);
            }
        }

        /// <summary>The reply to opening slots carries the store's new slot count; a refusal changes nothing.</summary>
        private void Fun_5_16(INetData data)
        {
            GoodsOpenPosMsg_5_16 msg = new GoodsOpenPosMsg_5_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                return;
            }
            if (msg.repos == Store)
            {
                Singleton<WarehouseMode>.Instance.UpdateWarehoseCount(msg.count);
            }
            else if (GoodsMode.Instance.IsBagStore(msg.repos))
            {
                GoodsMode.Instance.UpdateBagCount(msg.count);
            }
        }

        private void Fun_5_28(INetData data)
        {
            GoodsAttrFruitUpdateMsg_5_28 msg = new GoodsAttrFruitUpdateMsg_5_28();
            msg.read(data.GetMemoryStream());
            GoodsMode.Instance.UpdateAttrFruit(msg.list);
        }

        private static void Send(MemoryStream stream, byte sub)
        {
            AppNet.gameNet.send(stream, 5, sub);
        }

        public void RequestGoodsInfo(byte repos)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_1(stream, repos);
            Send(stream, 1);
        }

        public void UseGoods(uint id, string name = "")
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_3(stream, id, name);
            Send(stream, 3);
        }

        public void UseGoodsMany(uint id, ushort count)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_4(stream, id, count);
            Send(stream, 4);
        }

        public void combineGoods(uint goodsId, uint num)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_8(stream, goodsId, num);
            Send(stream, 8);
        }

        /// <summary>Opens the bag's slots up to pos, all at once.</summary>
        public void ReqUnLockBag(int pos)
        {
            if (pos <= GoodsMode.Instance.capacity) return;
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_16(stream, 1, (byte)(pos - GoodsMode.Instance.capacity));
            Send(stream, 16);
        }

        public void ReqSort(byte repos = 1)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_17(stream, repos);
            Send(stream, 17);
        }

        public void RequestGiftContent(uint goodsId, uint num)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_26(stream, goodsId, num);
            Send(stream, 26);
        }

        /// <summary>Opens the choose-one gift (instance giftId), taking num of the goods chosen.</summary>
        public void SelectGiftOpen(uint goodsId, uint giftId, uint num)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_25(stream, giftId, goodsId, num);
            Send(stream, 25);
        }
    }
}
