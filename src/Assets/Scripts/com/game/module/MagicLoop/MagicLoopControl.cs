/*
 * Links the magic-loop screens to the server. Four request methods each write their arguments into
 * a new MemoryStream with a Module_106 writer and send it under module 106 with a sub-command
 * number. Four handlers registered in NetListener decode the matching replies. Each handler first
 * closes the WaitingView. The upgrade, unlock and awaken handlers stop with an error when the
 * reply code is non-zero. Otherwise the decoded data goes to the MagicLoopMode singleton, which
 * caches it and notifies listeners.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.module.test;
using Proto;

namespace Assets.Scripts.com.game.module.MagicLoop
{
    class MagicLoopControl : BaseControl<MagicLoopControl>
    {
        protected override void NetListener()
        {
            // The command keys are strings, and each key routes one reply type to its handler
            // below.
            AppNet.main.addCMD("27137", Fun_106_1);
            AppNet.main.addCMD("27138", Fun_106_2);
            AppNet.main.addCMD("27139", Fun_106_3);
            AppNet.main.addCMD("27140", Fun_106_4);
        }

        void Fun_106_1(INetData data)
        {
            MagicLoopInfoMsg_106_1 msg = new MagicLoopInfoMsg_106_1();
            msg.read(data.GetMemoryStream());
            // The info reply has no code check and is always merged into the mode by loop id.
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<MagicLoopMode>.Instance.UpdateMagicLoopInfo(msg.list);
        }

        void Fun_106_2(INetData data)
        {
            MagicLoopUpgradeMsg_106_2 msg = new MagicLoopUpgradeMsg_106_2();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();

            // A non-zero code means the upgrade was rejected, so the cached points are left
            // untouched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // Only the points listed in updatePointList are replaced, and the loop's other points
            // keep their cached state.
            Singleton<MagicLoopMode>.Instance.UpdateMagicLoopUpgrade(msg.id, msg.updatePointList);
        }

        void Fun_106_3(INetData data)
        {
            MagicLoopUnlockMsg_106_3 msg = new MagicLoopUnlockMsg_106_3();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MagicLoopMode>.Instance.UpdateMagicLoopUnlock(msg.id);
        }

        void Fun_106_4(INetData data)
        {
            MagicLoopAwakeMsg_106_4 msg = new MagicLoopAwakeMsg_106_4();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                // Code 10608 gets a fixed awaken-failure message, and every other code goes
                // through the ErrorCodeManager lookup.
                if (msg.code == 10608)
                {
                    MessageManager.ShowError("觉醒失败！");
                }
                else
                    ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Awakening reuses the upgrade merge, so changed isAwake flags arrive as replaced
            // point records and listeners see both update codes.
            Singleton<MagicLoopMode>.Instance.UpdateMagicLoopUpgrade(msg.id, msg.updatePointList);
        }

        public void requestMagicLoopInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_106.write_106_1(stream);
            AppNet.gameNet.send(stream, 106, 1);//106_1
        }

        public void requestMagicLoopUpgrade(ushort loopId, byte pointId, List<uint> autoBuys)
        {
            MemoryStream stream = new MemoryStream();
            // autoBuys is forwarded as given, and MagicLoopMode.AutoBuyItems is not consulted
            // here.
            Module_106.write_106_2(stream, loopId, pointId, autoBuys);
            AppNet.gameNet.send(stream, 106, 2);//106_2
        }

        public void requestMagicLoopUnlock(ushort loopId)
        {
            MemoryStream stream = new MemoryStream();
            Module_106.write_106_3(stream, loopId);
            AppNet.gameNet.send(stream, 106, 3);//106_3
        }

        public void requestAwaken(ushort id, byte pointId, bool autoBuy)
        {
            MemoryStream stream = new MemoryStream();
            // Unlike the upgrade request, auto-buy is a single flag here.
            Module_106.write_106_4(stream, id, pointId, autoBuy);
            AppNet.gameNet.send(stream, 106, 4);//106_4
        }
    }
}
