/*
 * Handles the black-market network traffic. Each request method writes a module-70 message and
 * sends it. Each reply handler, registered in NetListener, decodes its message and hands the
 * result to BlackMarketMode, which notifies listeners. The list reply also opens BlackMarketView,
 * so the window appears only once the list has arrived. Purchase and refresh replies with a
 * non-zero code show an error and leave the model untouched.
 */
using System.IO;
using Com.Game.Module;
using Proto;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    class BlackMarketControl : BaseControl<BlackMarketControl>
    {
        /// <summary>
        /// Set by the coin reply; once true, request1 sends nothing unless forced. Nothing shown
        /// here resets it.
        /// </summary>
        private bool hasData;
        public BlackMarketControl()
            : base()
        {
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD("17921", Fun_70_1);
            AppNet.main.addCMD("17922", Fun_70_2);
            AppNet.main.addCMD("17923", Fun_70_3);
            AppNet.main.addCMD("17924", Fun_70_4);
        }

        /// <summary>
        /// Skips the coin request after the first reply, so repeated openings reuse the cached
        /// balance; pass force to fetch it again.
        /// </summary>
        public void request1(bool force = false)
        {
            if (!hasData || force)
            {
                MemoryStream ms = new MemoryStream();
                Module_70.write_70_1(ms);
                AppNet.gameNet.send(ms, 70, 1);
            }           
        }
        private void Fun_70_1(global::com.net.interfaces.INetData data)
        {
            BlackMarketBlackCoinMsg_70_1 _msg_70_1 = new BlackMarketBlackCoinMsg_70_1();
            _msg_70_1.read(data.GetMemoryStream());
            Singleton<BlackMarketMode>.Instance.updateCoin(_msg_70_1.coin);
            hasData = true;
        }

        public void request2()
        {
            //请求商城列表
            MemoryStream ms = new MemoryStream();
            Module_70.write_70_2(ms);
            AppNet.gameNet.send(ms, 70, 2);
        }


        /// <summary>
        /// Stores the list before opening the view, so HandleAfterOpenView draws from fresh data.
        /// </summary>
        private void Fun_70_2(global::com.net.interfaces.INetData data)
        {
            BlackMarketInfoMsg_70_2 _msg_70_2 = new BlackMarketInfoMsg_70_2();
            _msg_70_2.read(data.GetMemoryStream());
            Singleton<BlackMarketMode>.Instance.updateInfo(_msg_70_2);
            Singleton<BlackMarketView>.Instance.OpenView();
        }
   

        /// <summary>
        /// pos is the slot position from PBlackMarket, not a list index.
        /// </summary>
        public void request3(byte pos)
        {
            MemoryStream ms = new MemoryStream();
            Module_70.write_70_3(ms, pos);
            AppNet.gameNet.send(ms, 70, 3);
        }

        private void Fun_70_3(global::com.net.interfaces.INetData data)
        {
            BlackMarketBuyMsg_70_3 _msg_70_3 = new BlackMarketBuyMsg_70_3();
            _msg_70_3.read(data.GetMemoryStream());
            if (_msg_70_3.code != 0)
            {
                ErrorCodeManager.ShowError(_msg_70_3.code);
                return;
            }
            Singleton<BlackMarketMode>.Instance.buySucceed(_msg_70_3);
        }

        /// <summary>
        /// BlackMarketView passes 1 when the bag holds item 100012 and 2 otherwise; the default is
        /// 1.
        /// </summary>
        public void request4(byte type=1)
        {
            MemoryStream ms = new MemoryStream();
            Module_70.write_70_4(ms, type);
            AppNet.gameNet.send(ms, 70, 4);
        }

        private void Fun_70_4(global::com.net.interfaces.INetData data)
        {
            BlackMarketRefreshMsg_70_4 _msg_70_4 = new BlackMarketRefreshMsg_70_4();
            _msg_70_4.read(data.GetMemoryStream());
            if (_msg_70_4.code != 0)
            {
                ErrorCodeManager.ShowError(_msg_70_4.code);
                return;
            }
            Singleton<BlackMarketMode>.Instance.reFreshSucceed(_msg_70_4);
        }

       

    }
}
