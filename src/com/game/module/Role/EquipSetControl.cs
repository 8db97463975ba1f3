/*
 * Sends the buy-equipment-set and switch-equipment-set requests, and handles the server's replies
 * to both. It passes successful results to EquipSetMode. Failed replies show the error code and
 * change nothing.
 */
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using com.game.vo;

namespace Com.Game.Module.Role
{
    class EquipSetControl : BaseControl<EquipSetControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("1312", Fun_5_32);
            AppNet.main.addCMD("1313", Fun_5_33);
        }

        private void Fun_5_33(INetData data)
        {
            // Closed before the result code is checked, so the waiting view that BuyEquipSet
            // opened also closes when the purchase fails.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            GoodsBuyEquipSetMsg_5_33 msg = new GoodsBuyEquipSetMsg_5_33();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply carries the full list of owned sets, which replaces the stored list.
            EquipSetMode.Instance.OnBuyEquipSet(msg.setList);
        }

        private void Fun_5_32(INetData data)
        {
            GoodsSwitchEquipMsg_5_32 msg = new GoodsSwitchEquipMsg_5_32();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            EquipSetMode.Instance.OnSwitchEquip(msg.set);
        }

        public void BuyEquipSet()
        {
            // Blocks input until the reply handler for this request closes the view.
            Singleton<WaitingView>.Instance.OpenView();
			MemoryStream stream = new MemoryStream();
			Module_5.write_5_33( stream );
			AppNet.gameNet.send( stream, 5, 33 );
        }

        /// <summary>
        /// Unlike buying, switching shows no waiting view; the state changes only when the server
        /// confirms.
        /// </summary>
        public void SwitchEquip(byte set)
        {
			MemoryStream stream = new MemoryStream();
            Module_5.write_5_32(stream, set);
			AppNet.gameNet.send( stream, 5, 32);
        }
    }
}
