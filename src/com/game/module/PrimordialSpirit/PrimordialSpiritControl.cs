/*
 * Registers three response handlers for spirit data, then immediately requests the current spirit
 * and spirit points so the model fills as soon as listening starts. Each request writes a module
 * 41 body into a fresh stream and sends it with module 41 and sub-command 1, 2 or 3. Each handler
 * reads its message and pushes the result into PrimordialSpiritModel.
 */
using System;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;
using Random = UnityEngine.Random;
using com.game;
using com.game.Public.Message;
using com.game.consts;
using com.net.interfaces;
using System.IO;
using Com.Game.Module.Waiting;

namespace com.game.module.PrimordialSpirit
{
	public class PrimordialSpiritControl : BaseControl<PrimordialSpiritControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("10497", Fun_41_1);
            AppNet.main.addCMD("10498", Fun_41_2);
            AppNet.main.addCMD("10499", Fun_41_3);
            requestSpiritInfo();
            requestSpiritPoint();
        }

        public void requestSpiritInfo()
        {
            MemoryStream msu = new MemoryStream();
            Module_41.write_41_1(msu);
            AppNet.gameNet.send(msu, 41, 1);
        }

        public void requestUpgrade()
        {
            MemoryStream msu = new MemoryStream();
            Module_41.write_41_2(msu);
            AppNet.gameNet.send(msu, 41, 2);
        }

        public void requestSpiritPoint()
        {
            MemoryStream msu = new MemoryStream();
            Module_41.write_41_3(msu);
            AppNet.gameNet.send(msu, 41, 3);
        }


        private void Fun_41_1(INetData data)
        {
            SpiritInfoMsg_41_1 msg = new SpiritInfoMsg_41_1();
            msg.read(data.GetMemoryStream());
            Singleton<PrimordialSpiritModel>.Instance.updateSpiritId(msg.spiritId);
        }

        private void Fun_41_2(INetData data)
        {
            SpiritUpgradeMsg_41_2 msg = new SpiritUpgradeMsg_41_2();
            msg.read(data.GetMemoryStream());
            // A code of 0 applies the new spirit id. Any other code is shown as an error and
            // leaves the model unchanged. The waiting view is closed on both paths.
            if (msg.code == 0)
            {
                Singleton<PrimordialSpiritModel>.Instance.updateSpiritId(msg.spiritId);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            Singleton<WaitingView>.Instance.CloseView();
        }

        private void Fun_41_3(INetData data)
        {
            SpiritSpiritPointMsg_41_3 msg = new SpiritSpiritPointMsg_41_3();
            msg.read(data.GetMemoryStream());
            Singleton<PrimordialSpiritModel>.Instance.updateSpiritPoint(msg.spiritPoint);
        }
    }
}
