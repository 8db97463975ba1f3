/*
 * Sends smelting requests to the server and turns its replies into a view update. The view calls
 * one of the two Forge overloads, which serialise the chosen goods through Module_5 and send them
 * as module 5 command 30 or 31. The replies come back through the handlers registered in
 * NetListener. A nonzero code shows the error, while success raises ForgeMode's UPDATE_MERGE so
 * the open view can clear its slots and reload the goods.
 */
using com.game.module.test;
using com.net;
using Proto;
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
using com.game.Public.Message;

namespace com.game.module.Forge
{
	class ForgeControl : BaseControl<ForgeControl>
	{
		public ForgeControl() : base() { }

        protected override void NetListener()
        {
            base.NetListener();
            // Both keys lead to handlers that raise the same UPDATE_MERGE update on success, so
            // the view reacts the same way to single and batch smelting replies.
            AppNet.main.addCMD("1310", onGoodsDoSmeltingMsg_5_30);
            AppNet.main.addCMD("1311", onGoodsOneKeySmeltingMsg_5_31);
        }

        // 一键熔炼
        private void onGoodsOneKeySmeltingMsg_5_31(com.net.interfaces.INetData receiveData)
        {
            GoodsOneKeySmeltingMsg_5_31 msg = new GoodsOneKeySmeltingMsg_5_31();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {                
                Singleton<ForgeMode>.Instance.DataUpdate(ForgeMode.UPDATE_MERGE);
            }
        }

        // 单个熔炼
        private void onGoodsDoSmeltingMsg_5_30(com.net.interfaces.INetData receiveData)
        {
            GoodsDoSmeltingMsg_5_30 msg = new GoodsDoSmeltingMsg_5_30();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {                
                Singleton<ForgeMode>.Instance.DataUpdate(ForgeMode.UPDATE_MERGE);
            }
        }
        
        // 单个熔炼
        public void Forge(List<PKeyValue> listIDs)
        {
            // Each list entry carries a goods id as key and an amount as value; ForgeView sends
            // one entry per filled slot, each with value 1.
            MemoryStream mst = new MemoryStream();
            Module_5.write_5_30(mst, listIDs);
            AppNet.gameNet.send(mst, 5, 30);
        }

        // 全部熔炼
        public void Forge(uint id, ushort num)
        {
            MemoryStream mst = new MemoryStream();
            Module_5.write_5_31(mst, id, num);
            AppNet.gameNet.send(mst, 5, 31);
        }        
    }
}
