/*
 * Sends and receives the module 14 mark messages. Each request method writes its arguments through
 * Module_14 into a new stream and sends it under module 14 with its sub-id. NetListener binds one
 * Fun_14_NN handler per reply. Each handler decodes the message, shows an error when the code is
 * nonzero, and otherwise forwards the result to MarkMode, which raises update codes for views. The
 * summon replies also close WaitingView and, on failure, clear MarkView.updateCallback.
 */
using System.IO;
using com.game.consts;
using com.game.module.test;
using PCustomDataType;
using Proto;
using AppNet = com.game.AppNet;
using com.net;
using com.net.interfaces;
using com.game.utils;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Com.Game.Module.Boss;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using com.game.vo;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class MarkControl : BaseControl<MarkControl>
    {

        public MarkControl()
        {

        }


        /// <summary>
        /// Binds the seven reply handlers to their command keys. No send method here uses sub-id
        /// 18, so Fun_14_18 only receives pushed messages.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("3597", Fun_14_13);
            AppNet.main.addCMD("3598", Fun_14_14);
            AppNet.main.addCMD("3599", Fun_14_15);
            AppNet.main.addCMD("3600", Fun_14_16);
            AppNet.main.addCMD("3601", Fun_14_17);
            AppNet.main.addCMD("3602", Fun_14_18);
            AppNet.main.addCMD("3614", Fun_14_30);
        }

        /// <summary>
        /// The id defaults to 0. The reply arrives in Fun_14_13 and replaces MarkMode's unembedded
        /// list, free time and price together.
        /// </summary>
        public void request13(uint id = 0)
        {
            MemoryStream msg = new MemoryStream();
            Module_14.write_14_13(msg, id);
            AppNet.gameNet.send(msg, 14, 13);
        }

        private void Fun_14_13(INetData data)
        {
            SmeltMarksMsg_14_13 msg = new SmeltMarksMsg_14_13();
            msg.read(data.GetMemoryStream());
            // MarkMode overwrites its list, free time and price from this one message, then raises
            // codes 13 and 1.
            MarkMode.Instance.updateMarksInfo(msg);
        }

        public void request14(uint id, byte quality)
        {
            MemoryStream msg = new MemoryStream();
            Module_14.write_14_14(msg, id, quality);
            AppNet.gameNet.send(msg, 14, 14);
        }

        private void Fun_14_14(INetData data)
        {
            SmeltCallMarkMsg_14_14 msg = new SmeltCallMarkMsg_14_14();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // A failed summon drops the pending MarkView callback, so none is left over from this
            // request.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                Singleton<MarkView>.Instance.updateCallback = null;
                return;
            }
            // A single summon passes spirit 0 and isStop true. In MarkMode both branches then
            // raise UPDATE_AUTO_STOP, so every successful single summon ends with that code.
            MarkMode.Instance.summomMarkSucced(msg.id, msg.markId, msg.remainTime, msg.price, msg.quality, 0, true);
        }

        public void request15(uint id)
        {
            MemoryStream msg = new MemoryStream();
            Module_14.write_14_15(msg, id);
            AppNet.gameNet.send(msg, 14, 15);
        }

        private void Fun_14_15(INetData data)
        {
            SmeltRecycleMarkMsg_14_15 msg = new SmeltRecycleMarkMsg_14_15();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success the mark with msg.id leaves MarkMode's unembedded list and UPDATE_CODE_13
            // is raised.
            MarkMode.Instance.recycleMarkSucced(msg.id);
        }

        public void request16(uint id, byte pos)
        {
            MemoryStream msg = new MemoryStream();
            Module_14.write_14_16(msg, id, pos);
            AppNet.gameNet.send(msg, 14, 16);
        }

        private void Fun_14_16(INetData data)
        {
            SmeltInlayMarkMsg_14_16 msg = new SmeltInlayMarkMsg_14_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Same effect as a recycle: the inlaid mark's id is removed from the unembedded list,
            // then code 13 is raised.
            MarkMode.Instance.embedSucced(msg);
        }

        public void request17(uint id, byte pos)
        {
            MemoryStream msg = new MemoryStream();
            Module_14.write_14_17(msg, id, pos);
            AppNet.gameNet.send(msg, 14, 17);
        }

        private void Fun_14_17(INetData data)
        {
            SmeltUpgradeMarkMsg_14_17 msg = new SmeltUpgradeMarkMsg_14_17();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Nothing from the successful reply is read. MarkMode only raises UPDATE_CODE_13.
            MarkMode.Instance.markUpSucced();
        }

        private void Fun_14_18(INetData data)
        {
            SmeltSoulMsg_14_18 msg = new SmeltSoulMsg_14_18();
            msg.read(data.GetMemoryStream());

            // Stores the soul value on MarkMode.wakan, which raises UPDATE_CODE_18.
            MarkMode.Instance.setWakanValue(msg.soul);
        }


        public void ReqSmeltCallMarkTen(uint id, byte quality)
        {
            MemoryStream msg = new MemoryStream();
            Module_14.write_14_30(msg, id, quality);
            AppNet.gameNet.send(msg, 14, 30);
        }

        private void Fun_14_30(INetData data)
        {
            SmeltCallMarkTenMsg_14_30 msg = new SmeltCallMarkTenMsg_14_30();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                Singleton<MarkView>.Instance.updateCallback = null;
                // Unlike the single-summon failure path, this also raises UPDATE_AUTO_STOP through
                // summomAutoStop.
                Singleton<MarkMode>.Instance.summomAutoStop();
                return;
            }
            // Passes the returned mark soul as spirit and treats only stopFlag 1 as a stop. With
            // markId 0 and stopFlag 0, no UPDATE_AUTO_STOP is raised.
            MarkMode.Instance.summomMarkSucced(msg.id, msg.markId, msg.remainTime, msg.price, msg.quality, msg.markSoul, msg.stopFlag == 1);
        }
    }
}
