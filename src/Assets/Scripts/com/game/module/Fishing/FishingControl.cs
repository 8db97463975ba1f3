/*
 * Connects the fishing feature to the network. NetListener binds five command keys to the Fun_96_n
 * handlers, and each handler parses its reply and then passes it to FishingMode, shows an error or
 * opens a prompt. The send methods build the matching outgoing 96_n requests. FishingMode then
 * raises event codes that FishingView reacts to, so a round trip runs from the view to a send
 * method, the server, a handler, FishingMode and back to the view. Non-zero reply codes go to
 * ErrorCodeManager, except two start-fishing codes that get their own dialogs.
 */
using Assets.Scripts.com.game.module.Fishing;
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;

namespace Assets.Scripts.com.game.module.Fishing
{
    public class FishingControl : BaseControl<FishingControl>
    {

        public FishingControl() { }


        protected override void NetListener()
        {
            // Each command key is bound to the handler for one reply, matching sub-commands 1 to 5
            // of the send methods below.
            AppNet.main.addCMD("24577", Fun_96_1);
            AppNet.main.addCMD("24578", Fun_96_2);
            AppNet.main.addCMD("24579", Fun_96_3);
            AppNet.main.addCMD("24580", Fun_96_4);
            AppNet.main.addCMD("24581", Fun_96_5);
        }

        // 响应数据包 鱼竿信息
        private void Fun_96_1(INetData data)
        {
            FishingBaitMsg_96_1 msg = new FishingBaitMsg_96_1();
            msg.read(data.GetMemoryStream());

            Singleton<FishingMode>.Instance.updateBaitInfo(msg);
        }

        // 响应数据包 购买鱼竿
        private void Fun_96_2(INetData data)
        {
            FishingBaitBuyMsg_96_2 msg = new FishingBaitBuyMsg_96_2();
            msg.read(data.GetMemoryStream());
            if (msg.code == 0)
            {
                // The gain is computed before updateBaitBuy overwrites baitAmount, so it is the
                // server's new total minus the old one: owning 3 and receiving a total of 8
                // reports 5.
                uint value = msg.baitNum - Singleton<FishingMode>.Instance.baitAmount;
                MessageManager.Show(string.Format(LanguageManager.GetWord("FishingView_100"), value), MessageManager.ShowType.NORMAL);
                Singleton<FishingMode>.Instance.updateBaitBuy(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        // 响应数据包 刷新状态
        private void Fun_96_3(INetData data)
        {
            FishingFishingRefreshMsg_96_3 msg = new FishingFishingRefreshMsg_96_3();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<FishingMode>.Instance.updateBuyRefresh(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        // 响应数据包 开始钓鱼
        private void Fun_96_4(INetData data)
        {
            FishingStartMsg_96_4 msg = new FishingStartMsg_96_4();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<FishingMode>.Instance.DataUpdate(FishingMode.START_FISHING);
            }
            else
            {
                // Every failure first tells the view to return to FREE, so the start button works
                // again whatever dialog follows.
                Singleton<FishingMode>.Instance.DataUpdate(FishingMode.START_FISHING_ERROR);
                if (msg.code == 9600)//钓鱼未完成
                {
                    // A price of -1 means the price table has no entry for the current refresh
                    // count, so only a message is shown instead of the paid-refresh prompt.
                    int price = Singleton<FishingMode>.Instance.getRefreshPrice();
                    if (price != -1)
                    {
                        // Confirming sends the 96_3 refresh request, and its reply updates the
                        // refresh count through Fun_96_3.
                        ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("FishingView_200"), price), "OK_CANCEL", () =>
                        {
                            Singleton<FishingControl>.Instance.sendRefreshFishing();
                        }, LanguageManager.GetWord("FishingView_400"), null, string.Empty);
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("FishingView_500"), MessageManager.ShowType.NORMAL);
                    }
 
                }
                else if (msg.code == 9602)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("FishingView_700"), "OK_CANCEL", () =>
                    {
                        // Confirming makes FishingView open the bait purchase window through the
                        // POPUP_BUY_BAIT event.
                        Singleton<FishingMode>.Instance.DataUpdate(FishingMode.POPUP_BUY_BAIT);
                    }, string.Empty, null, string.Empty);
                }
                else
                {
                    ErrorCodeManager.ShowError(msg.code);
                }

            }
        }
        
        // 响应数据包 钓鱼结束
        private void Fun_96_5(INetData data)
        {
            FishingStopMsg_96_5 msg = new FishingStopMsg_96_5();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // fishOver must run before STOP_FISHING is raised, because the view reads
                // FishingMode.fishInfo when it handles that code to build the catch window.
                Singleton<FishingMode>.Instance.fishOver(msg);
                Singleton<FishingMode>.Instance.DataUpdate(FishingMode.STOP_FISHING);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        //----发送数据包--------

        /// <summary>
        /// 96_1钓鱼竿信息
        /// </summary>
        public void sendBaitInfo()
        {
            // Every send method follows the same pattern: Module_96 writes the body into a new
            // stream, which is then sent with module 96 and the sub-command number.
            MemoryStream stream = new MemoryStream();
            Module_96.write_96_1(stream);
            AppNet.gameNet.send(stream, 96, 1);
        }

        /// <summary>
        /// 96_2购买钓鱼竿
        /// </summary>
        public void sendBuyBait(uint value = 1)
        {
            // value is the bait count. FishingBuyView passes its BuyNum, and a caller that omits
            // the argument buys one.
            MemoryStream stream = new MemoryStream();
            Module_96.write_96_2(stream, value);
            AppNet.gameNet.send(stream, 96, 2);
        }

        /// <summary>
        /// 96_3刷新钓鱼状态
        /// </summary>
        public void sendRefreshFishing()
        {
            MemoryStream stream = new MemoryStream();
            Module_96.write_96_3(stream);
            AppNet.gameNet.send(stream, 96, 3);
        }


        /// <summary>
        /// 96_4开始钓鱼
        /// </summary>
        public void sendStart()
        {
            MemoryStream stream = new MemoryStream();
            Module_96.write_96_4(stream);
            AppNet.gameNet.send(stream, 96, 4);
        }

        /// <summary>
        /// 96_5结束钓鱼
        /// </summary>
        public void sendStop(byte result)
        {
            // result is 1 when the ring was within 5 of 85 at the stop click and 0 otherwise, as
            // computed in FishingView.onStop.
            MemoryStream stream = new MemoryStream();
            Module_96.write_96_5(stream, result);
            AppNet.gameNet.send(stream, 96, 5);
        }
    }
}
