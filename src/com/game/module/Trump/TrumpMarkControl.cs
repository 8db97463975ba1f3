/*
 * Connects the client's mark actions to the server. The public request methods write their
 * arguments with the `Module_38` writers and send them on `AppNet.gameNet` under module 38 with a
 * matching sub-command. `NetListener` binds each reply key to a `Fun_38_xx` handler. Each handler
 * parses its reply message. Where the reply has a code, a non-zero code shows an error and stops;
 * otherwise the result goes to the `TrumpMarkMode` singleton, which updates its state and notifies
 * listening views.
 */
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.module.test;
using Proto;
using PCustomDataType;
using System.IO;
using com.net;
using Module_38 = Proto.Module_38;
using com.net.interfaces;
using com.game;
using com.game.manager;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Singleton control that keeps no state of its own: it only serializes requests and dispatches
    /// parsed replies to `TrumpMarkMode`.
    /// </summary>
    class TrumpMarkControl : BaseControl<TrumpMarkControl>
    {
        public TrumpMarkControl()
        {
        }

        /// <summary>
        /// Binds seven reply keys, one each to the handlers for sub-commands 27 through 33; a reply
        /// under any other key never reaches this class.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("9755", Fun_38_27);
            AppNet.main.addCMD("9756", Fun_38_28);
            AppNet.main.addCMD("9757", Fun_38_29);
            AppNet.main.addCMD("9758", Fun_38_30);
            AppNet.main.addCMD("9759", Fun_38_31);
            AppNet.main.addCMD("9760", Fun_38_32);
            AppNet.main.addCMD("9761", Fun_38_33);
        }

        //38-27印记信息
        void Fun_38_27(INetData data)
        {
            var msg = new Proto.TrumpMarksInfoMsg_38_27();
            // The reply body must be read into the message before any field such as `code` or `id`
            // is used.
            msg.read(data.GetMemoryStream());
            Singleton<TrumpMarkMode>.Instance.updateMarksInfo(msg);
        }

        //38-28召唤印记
        public void request28(uint id)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_28(ms, id);
            AppNet.gameNet.send(ms, 38, 28);
        }
        void Fun_38_28(INetData data)
        {
            var msg = new Proto.TrumpCallMarkMsg_38_28();
            msg.read(data.GetMemoryStream());
            // The waiting view is closed before the code check, so the blocking overlay opened by
            // the summon button goes away on both failure and success.
            Singleton<WaitingView>.Instance.CloseView();
                
            // A non-zero code means the server refused; only the error is shown and the mode keeps
            // its previous state.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Hands the trump id and the new mark id to the mode, which stores it as the trump's
            // summoned, not yet embedded mark.
            Singleton<TrumpMarkMode>.Instance.summomMarkSucced((uint)msg.id, msg.markId);
        }

        //38-33连续召唤印记
        public void request33(uint id)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_33(ms, id);
            AppNet.gameNet.send(ms, 38, 33);
        }
        void Fun_38_33(INetData data)
        {
            // Closes the waiting view before parsing, so the overlay is dismissed even if reading
            // the reply fails.
            Singleton<WaitingView>.Instance.CloseView();
            var msg = new Proto.TrumpCallMarkTenMsg_38_33();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the single `markId` in the reply is stored, the same way as a single summon.
            Singleton<TrumpMarkMode>.Instance.summomMarkSucced((uint)msg.id, msg.markId);

            // Builds the notice by joining two localized fragments with the reply's `time` and
            // `markSoul` values, in that order.
            MessageManager.Show(LanguageManager.GetWord("TrumpMarkControl_100")+msg.time+LanguageManager.GetWord("TrumpMarkControl_200")+ msg.markSoul, MessageManager.ShowType.NORMAL);
        }
        //38-29回收印记
        public void RecycleMark(uint id)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_29(ms, id);
            AppNet.gameNet.send(ms, 38, 29);
        }
        void Fun_38_29(INetData data)
        {
            var msg = new Proto.TrumpRecycleMarkMsg_38_29();
            msg.read(data.GetMemoryStream());
            // Dismisses the overlay opened by the view's recycle action before the result is
            // judged.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // On success the whole reply goes to the mode, which clears the trump's summoned mark.
            Singleton<TrumpMarkMode>.Instance.recycleMarkSucced(msg);
        }

        //38-30印记替换
        public void ReplaceMark(uint id,byte pos)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_30(ms, id, pos);
            AppNet.gameNet.send(ms, 38, 30);
        }
        void Fun_38_30(INetData data)
        {
            var msg = new Proto.TrumpInlayMarkMsg_38_30();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // On success the mode clears the summoned mark, because it now sits in the chosen
            // hole.
            Singleton<TrumpMarkMode>.Instance.embedSucced(msg);
        }
        //38-31印记升级
        public void UpMark(uint id, byte pos)
        {
            MemoryStream ms = new MemoryStream();
            Module_38.write_38_31(ms, id, pos);
            AppNet.gameNet.send(ms, 38, 31);
        }
        void Fun_38_31(INetData data)
        {
            var msg = new Proto.TrumpUpgradeMarkMsg_38_31();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply carries no payload to store, so the mode only raises a full refresh.
            Singleton<TrumpMarkMode>.Instance.markUpSucced();
        }

        //38-32灵力值更新

        void Fun_38_32(INetData data)
        {
            var msg = new Proto.TrumpSoulMsg_38_32();
            msg.read(data.GetMemoryStream());
            // This push has no error code; the new value is stored as-is and views are told to
            // redraw the wakan label.
            Singleton<TrumpMarkMode>.Instance.setWakanValue(msg.soul);
        }
    }
}
