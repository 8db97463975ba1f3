/*
 * Routes module 80 server messages to ResourceFightMode or to the views, and sends the matching
 * requests. Requests that open WaitingView (sub 1, 2 and 5) get replies whose handlers close it
 * again. Draw records the draw type on the mode before sending, so the later draw reply can tell
 * whether local resource counts should drop. DrawOver sends sub 3 without a waiting screen, and no
 * handler for its reply is registered here.
 */
using Proto;
using com.game.module.map;
using System.IO;
using com.game.module.test;
using com.game.manager;
using com.net;
using com.net.interfaces;
using com.game.module.ResourceFight;
using com.game.data;
namespace com.game.module.ResourceFight
{
    class ResourceFightControl : BaseControl<ResourceFightControl>
    {
        protected override void NetListener()
        {
            // Each command string is module × 256 + sub-id, which is why the handler names match.
            // Example: 80 × 256 = 20480, so "20481" is 80_1 and "20492" is 80_12.
            AppNet.main.addCMD("20481", Fun_80_1);
            AppNet.main.addCMD("20482", Fun_80_2);
            AppNet.main.addCMD("20484", Fun_80_4);
            AppNet.main.addCMD("20485", Fun_80_5);
            AppNet.main.addCMD("20486", Fun_80_6);
            AppNet.main.addCMD("20487", Fun_80_7);
            AppNet.main.addCMD("20490", Fun_80_10);
            AppNet.main.addCMD("20491", Fun_80_11);

            AppNet.main.addCMD("20492", Fun_80_12);
        }

        private void Fun_80_12(INetData receiveData)
        {
            ResourceRobTreasureActivityMsg_80_12 vo = new ResourceRobTreasureActivityMsg_80_12();
            vo.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.UpdateSkyDropItem(vo.state);
        }

        private void Fun_80_6(INetData receiveData)
        {
            ResourceRobCrystalCountMsg_80_6 vo = new ResourceRobCrystalCountMsg_80_6();
            vo.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnCrystal(vo);
        }
        private void Fun_80_7(INetData receiveData)
        {
            ResourceRobCrystalDoubleMsg_80_7 vo = new ResourceRobCrystalDoubleMsg_80_7();
            vo.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnCrystalOpen(vo);
        }

        private void Fun_80_5(INetData receiveData)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            ResourceRobMapInfoMsg_80_5 vo = new ResourceRobMapInfoMsg_80_5();
            vo.read(receiveData.GetMemoryStream());
            // The reply's mapid goes straight to TreasureRobView with panel id 174.
            Singleton<TreasureRobView>.Instance.OpenView(174, vo.mapid);
        }

        private void Fun_80_4(INetData receiveData)
        {
            ResourceRobItemStateMsg_80_4 vo = new ResourceRobItemStateMsg_80_4();
            vo.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnResourceRobItemState(vo);
        }
        private void Fun_80_10(INetData receiveData)
        {
            ResourceRobStartMsg_80_10 vo = new ResourceRobStartMsg_80_10();
            vo.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnResourceRobStart(vo);
        }
        private void Fun_80_11(INetData receiveData)
        {
            ResourceRobStopMsg_80_11 vo = new ResourceRobStopMsg_80_11();
            vo.read(receiveData.GetMemoryStream());
            Singleton<ResourceFightMode>.Instance.OnResourceRobStop(vo);
        }

        private void Fun_80_1(INetData receiveData)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            ResourceRobInfoMsg_80_1 vo = new ResourceRobInfoMsg_80_1();
            vo.read(receiveData.GetMemoryStream());
            // The mode is updated before the view opens, so a newly opened view reads fresh data.
            // A view that is already open gets the change through the mode's UPDATE_INFO event
            // instead.
            Singleton<ResourceFightMode>.Instance.UpdateInfo(vo.list);
            if (!Singleton<ResourceFightView>.Instance.IsOpened)
            {
                Singleton<ResourceFightView>.Instance.OpenView();
            }
        }
        private void Fun_80_2(INetData receiveData)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();

            ResourceRobDrawMsg_80_2 vo = new ResourceRobDrawMsg_80_2();
            vo.read(receiveData.GetMemoryStream());
            // A code of 0 means success. Any other value is shown as an error and the mode's draw
            // count stays as it was.
            if (vo.code == 0)
            {
                Singleton<ResourceFightMode>.Instance.UpdateDraw(vo.reward, vo.count);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(vo.code);
            }
        }

        internal void GetInfo()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();

            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 80, 1);
        }
        internal void GetTreasureRobInfo()
        {
            // When treasure rob is active, the map id comes from the server through sub 5, and
            // Fun_80_5 opens the view. Otherwise the view opens at once with map 0.
            if (Singleton<ResourceFightMode>.Instance.IsTreasureRobOpen)
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
                MemoryStream stream = new MemoryStream();

                Module_80.write_80_5(stream, Singleton<ResourceFightMode>.Instance.TreasureRobID);
                AppNet.gameNet.send(stream, 80, 5);
            }
            else
            {
                Singleton<TreasureRobView>.Instance.OpenView(174, 0);
            }
        }

        internal void Draw(byte id, ResourceFightMode.DrawType type)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            // Must be set before the send, because UpdateDraw reads drawType when the reply
            // arrives.
            Singleton<ResourceFightMode>.Instance.drawType = type;
            MemoryStream stream = new MemoryStream();
            Module_80.write_80_2(stream, id, (byte)type);
            AppNet.gameNet.send(stream, 80, 2);


        }

        public void DrawOver()
        {

            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 80, 3);
        }
    }
}
