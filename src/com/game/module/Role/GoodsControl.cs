using System.IO;
using com.game;
using com.game.module.test;
using com.game.module.Warehouse;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// The goods requests of the bag, and the replies that fill GoodsMode: goods info (5_1) and
    /// deletes (5_2) of the bag stores, opened slots (5_16) and attribute pills (5_28). The
    /// warehouse's replies go to WarehouseMode; other stores belong to their own controls.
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
        }

        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 msg = new GoodsInfoMsg_5_1();
            msg.read(data.GetMemoryStream());
            if (GoodsMode.Instance.IsBagStore(msg.repos))
            {
                GoodsMode.Instance.UpdateGoodsInfo(msg.repos, msg.goodsInfo);
                isFirstUpdateGoodsInfo = false;
            }
        }

        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 msg = new GoodsDeleteMsg_5_2();
            msg.read(data.GetMemoryStream());
            if (GoodsMode.Instance.IsBagStore(msg.repos))
            {
                GoodsMode.Instance.DeleteGoods(msg.repos, msg.id);
            }
            else if (msg.repos == Store)
            {
                Singleton<WarehouseMode>.Instance.DeleteGoods(msg.id);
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
