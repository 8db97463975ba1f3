/*
 * Sends soul star requests to the server and handles the replies of module 14. Each request writes
 * its arguments into a new MemoryStream with the matching Module_14 writer, then sends it with
 * module 14 and its sub-id. NetListener binds the eight reply handlers, one per command key. Each
 * reply is read into its message type: code 0 passes the result to SoulStarMode, and any other
 * code is shown through ErrorCodeManager. The carve and enchant replies also close the WaitingView
 * that a view may open before sending.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.u3d.bases.display;
using com.game.module.effect;
using com.game.Public.Message;
using com.game.module.Mall;
using com.game.module.Role;
using Com.Game.Module.Waiting;
using Proto;

namespace com.game.module.SoulStar
{
    public class SoulStarControl : BaseControl<SoulStarControl>
    {
        /// <summary>
        /// Binds one handler per reply key; the request methods below send sub-ids 49 to 54, 59 and
        /// 63, matching the handler names.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("3633", Fun_14_49);
            AppNet.main.addCMD("3634", Fun_14_50);
            AppNet.main.addCMD("3635", Fun_14_51);
            AppNet.main.addCMD("3636", Fun_14_52);
            AppNet.main.addCMD("3637", Fun_14_53);
            AppNet.main.addCMD("3638", Fun_14_54);
            AppNet.main.addCMD("3643", Fun_14_59);
            AppNet.main.addCMD("3647", Fun_14_63);
        }
        /// <summary>
        /// Move request with position, soul star id and a shape byte, sent as sub-id 54.
        /// </summary>
        public void requestMove(byte pos, uint id, byte shape)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_14.write_14_54(stream, pos, id, shape);
            AppNet.gameNet.send(stream, 14, 54);
        }
        private void Fun_14_54(com.net.interfaces.INetData data)
        {
            SmeltStarSoulMovePosMsg_14_54 vo = new SmeltStarSoulMovePosMsg_14_54();
            vo.read(data.GetMemoryStream());
            // A successful move changes nothing here; only a failure code is shown.
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
                return;
            }
        }

        public void requestLock(uint id, bool isLock)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_14.write_14_53(stream, id, isLock);
            AppNet.gameNet.send(stream, 14, 53);
        }
        private void Fun_14_53(com.net.interfaces.INetData data)
        {
            SmeltStarSoulLockMsg_14_53 vo = new SmeltStarSoulLockMsg_14_53();
            vo.read(data.GetMemoryStream());
            // On success the lock flag from the reply, not the requested one, is stored in
            // SoulStarMode.
            if (vo.code == 0)
            {
                Singleton<SoulStarMode>.Instance.updateSoulStarLock(vo.id, vo.isLock);
                return;
            }
            ErrorCodeManager.ShowError(vo.code);
        }

        public void requestPutOn(bool isOn, byte pos, uint id)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_14.write_14_50(stream, isOn, pos, id);
            AppNet.gameNet.send(stream, 14, 50);
        }
        private void Fun_14_50(com.net.interfaces.INetData data)
        {
            SmeltStarSoulPutOnOffMsg_14_50 vo = new SmeltStarSoulPutOnOffMsg_14_50();
            vo.read(data.GetMemoryStream());
            // Equipment is refreshed even when an error code came back, after the error is shown.
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
            }
            updateEquip();
        }

        private void updateEquip()
        {
            Singleton<SoulStarMode>.Instance.updateEquip();
        }

        public void requestStren(byte pos, List<uint> list)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_14.write_14_52(stream, pos, list);
            AppNet.gameNet.send(stream, 14, 52);
        }
        private void Fun_14_52(com.net.interfaces.INetData data)
        {
            SmeltStarSoulStrenMsg_14_52 vo = new SmeltStarSoulStrenMsg_14_52();
            vo.read(data.GetMemoryStream());
            if (vo.code == 0)
            {
                // Equip infos are cleared before the new level from the reply is applied.
                Singleton<SoulStarMode>.Instance.clearEquipInfos();
                Singleton<SoulStarMode>.Instance.updateSoulStarLevel(vo);
                return;
            }
            ErrorCodeManager.ShowError(vo.code);
        }

        /// <summary>
        /// Refine request, sub-id 49, handled on reply by Fun_14_49.
        /// </summary>
        public void requestRefine(uint id, bool isAutoBuy)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_14.write_14_49(stream, id, isAutoBuy);
            AppNet.gameNet.send(stream, 14, 49);
        }

        /// <summary>
        /// 魂星附魔
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isAutoBuy"></param>
        public void requestFumo(uint id, bool isAutoBuy, byte color = 0)
        {
            // The position byte is taken from SoulStarMode for this id rather than passed in by
            // the caller.
            byte pos = Singleton<SoulStarMode>.Instance.getPosById(id);
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_14.write_14_59(stream, id, pos, isAutoBuy, color);
            AppNet.gameNet.send(stream, 14, 59);
        }

        /// <summary>
        /// Carve request, sub-id 63, with the same position lookup; SoulStarCarve calls it from
        /// both manual and auto carving.
        /// </summary>
        public void requestCarve(uint id, bool isAutoBuy)
        {
            byte pos = Singleton<SoulStarMode>.Instance.getPosById(id);
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Module_14.write_14_63(stream, id, pos, isAutoBuy);
            AppNet.gameNet.send(stream, 14, 63);
        }

        private void Fun_14_49(com.net.interfaces.INetData data)
        {
            SmeltStarSoulSmeltMsg_14_49 vo = new SmeltStarSoulSmeltMsg_14_49();
            vo.read(data.GetMemoryStream());

            if (vo.code == 0)
            {
                // State 1 only plays UI effect 30002. Any other state shows a failure message and
                // passes the reply's addRate to SoulStarMode with false, where the enchant reply
                // passes true.
                if (vo.state == 1)
                {
                    EffectMgr.Instance.CreateUIEffect("30002", new UnityEngine.Vector3(0f, 0.3f, 0f), null, true);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulStarControl_100"), MessageManager.ShowType.FAST);
                    Singleton<SoulStarMode>.Instance.updateAddRate(vo.id, vo.addRate, false);
                }
            }
            else
            {
                // On failure the code goes to updateAutoStor before the error is shown.
                Singleton<SoulStarMode>.Instance.updateAutoStor(vo.code);
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        public void requestOneKeyPutOn(byte pos)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            // The one-key request always writes true along with the position.
            Module_14.write_14_51(stream, true, pos);
            AppNet.gameNet.send(stream, 14, 51);
        }

        private void Fun_14_51(com.net.interfaces.INetData data)
        {
            SmeltStarSoulOneKeyPutOnOffMsg_14_51 vo = new SmeltStarSoulOneKeyPutOnOffMsg_14_51();
            vo.read(data.GetMemoryStream());
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
                return;
            }
            // Success refreshes equipment; a failure returns after the error is shown.
            updateEquip();
        }

        private void Fun_14_59(com.net.interfaces.INetData data)
        {
            SmeltStarSoulEnchantMsg_14_59 vo = new SmeltStarSoulEnchantMsg_14_59();
            vo.read(data.GetMemoryStream());

            // The waiting view is closed before the code is checked, so it closes on success and
            // failure alike.
            Singleton<WaitingView>.Instance.CloseView();
            if (vo.code == 0)
            {
                // A positive replacePos plays effect 30002 and stores newAttr at that position in
                // SoulStarMode. Otherwise a failure message shows and addRate is passed with true.
                if (vo.replacePos > 0)
                {
                    EffectMgr.Instance.CreateUIEffect("30002", new UnityEngine.Vector3(0f, 0.3f, 0f), null, true);
                    Singleton<SoulStarMode>.Instance.updateFumoSucc(vo.id, vo.replacePos, vo.newAttr);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulStarControl_200"), MessageManager.ShowType.FAST);
                    Singleton<SoulStarMode>.Instance.updateAddRate(vo.id, vo.addRate, true);
                }
            }
            else
            {
                Singleton<SoulStarMode>.Instance.updateAutoStor(vo.code);
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        private void Fun_14_63(com.net.interfaces.INetData data)
        {
            SmeltStarSoulCarveMsg_14_63 vo = new SmeltStarSoulCarveMsg_14_63();
            vo.read(data.GetMemoryStream());
            // Closes the waiting view that SoulStarCarve opened in onClickRefine, whatever the
            // result.
            Singleton<WaitingView>.Instance.CloseView();
            if (vo.code == 0)
            {
                // On success the new carve colour for this id is stored in SoulStarMode.
                Singleton<SoulStarMode>.Instance.updateCarveSucc(vo.id, vo.carveColor);
            }
            else
            {
                Singleton<SoulStarMode>.Instance.updateAutoStor(vo.code);
                ErrorCodeManager.ShowError(vo.code);
            }
        }
    }
}
