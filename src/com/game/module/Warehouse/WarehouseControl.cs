/*
 * Sends warehouse put-in and take-out requests on network module 5 and listens for three replies.
 * Only the goods-info reply changes state, and only when its repos field is 3: it then forwards
 * the goods list to WarehouseMode. The put-in and take-out replies are used only to report nonzero
 * error codes.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;

namespace com.game.module.Warehouse
{
    class WarehouseControl: BaseControl<WarehouseControl>
    {
        public WarehouseControl()
        {
        }

        override protected void NetListener()
        {
            AppNet.main.addCMD("1281", Fun_5_1);
            AppNet.main.addCMD("1302", Fun_5_22);
            AppNet.main.addCMD("1303", Fun_5_23);
        }

        /// <summary>
        /// Reply to GetFromWarehouse; a zero code does nothing here.
        /// </summary>
        private void Fun_5_23(INetData data)
        {
            Proto.GoodsTakeoutStoreMsg_5_23 goodsTakeoutStoreMsg_5_23 = new Proto.GoodsTakeoutStoreMsg_5_23();
            goodsTakeoutStoreMsg_5_23.read(data.GetMemoryStream());
            if (goodsTakeoutStoreMsg_5_23.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(goodsTakeoutStoreMsg_5_23.code);
                return;
            }
        }

        private void Fun_5_22(INetData data)
        {
            Proto.GoodsPutinStoreMsg_5_22 goodsPutinStoreMsg_5_22 = new Proto.GoodsPutinStoreMsg_5_22();
            goodsPutinStoreMsg_5_22.read(data.GetMemoryStream());
            if (goodsPutinStoreMsg_5_22.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(goodsPutinStoreMsg_5_22.code);
                return;
            }
        }

        /// <summary>
        /// Goods-info replies can carry other repos values. Only repos 3 updates the warehouse
        /// model, and 3 is also the value the warehouse side passes in its sort and unlock
        /// requests.
        /// </summary>
        private void Fun_5_1(INetData data)
        {
            Proto.GoodsInfoMsg_5_1 goodsInfoMsg = new Proto.GoodsInfoMsg_5_1();
            goodsInfoMsg.read(data.GetMemoryStream());
            if (goodsInfoMsg.repos == 3)
            {
                Singleton<WarehouseMode>.Instance.UpdateGoodsInfo(goodsInfoMsg.goodsInfo);
            }
        }

        /// <summary>
        /// WarehouseRight passes the Id of the clicked bag cell's item; the reply is handled by
        /// Fun_5_22.
        /// </summary>
        public void PutInWarehouse(uint id)
        {
            MemoryStream msms = new MemoryStream();
            Proto.Module_5.write_5_22(msms, id);
            AppNet.gameNet.send(msms, 5, 22);
        }

        public void GetFromWarehouse(uint id)
        {
            MemoryStream msms = new MemoryStream();
            Proto.Module_5.write_5_23(msms, id);
            AppNet.gameNet.send(msms, 5, 23);
        }
    }
}
