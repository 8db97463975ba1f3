/*
 * Handles the client side of weapon network module 95. Each public send method serializes one
 * request with Module_95.write_95_N and sends it with module 95 and sub-id N. The handlers
 * registered in NetListener read the matching reply type and push the result into the WeaponModel
 * singleton. A nonzero reply code is shown through ErrorCodeManager and the model is left alone,
 * except in the forge and refine failure paths. sendInfoGet is the only request with a completion
 * hook: its callback is held in a field until the weapon list reply arrives.
 */
using com.net;
using com.net.interfaces;
using com.game;
using Proto;
using com.game.module.test;
using com.game.module.effect;
using com.game.utils;
using com.game.Public.Message;
using Com.Game.Module.Waiting;

namespace Assets.Scripts.com.game.module.Weapon
{
    public class WeaponControl : BaseControl<WeaponControl>
    {
        public WeaponControl()
        {
        }

        /// <summary>
        /// Binds each reply key to its handler. The handler numbers follow the sub-ids the senders
        /// below use, so Fun_95_6 reads the reply to the write_95_6 request sent by sendWearWeapon.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("24321", Fun_95_1);
            AppNet.main.addCMD("24322", Fun_95_2);
            AppNet.main.addCMD("24323", Fun_95_3);
            AppNet.main.addCMD("24324", Fun_95_4);
            AppNet.main.addCMD("24325", Fun_95_5);
            AppNet.main.addCMD("24326", Fun_95_6);
            AppNet.main.addCMD("24327", Fun_95_7);
            AppNet.main.addCMD("24328", Fun_95_8);
            AppNet.main.addCMD("24329", Fun_95_9);
            AppNet.main.addCMD("24330", Fun_95_10);
        }

        /// <summary>
        /// Reply to TakeOff. It copies the returned eatList onto every weapon in
        /// WeaponModel.weaponList whose id matches, without checking a code, then sets _InitItem on
        /// the model.
        /// </summary>
        private void Fun_95_10(INetData data)
        {
            var mcjh = new WeaponTakeoffEatMsg_95_10();
            mcjh.read(data.GetMemoryStream());
            var heroWeapon = Singleton<WeaponModel>.Instance.weaponList;
            foreach (PCustomDataType.PWeapon weapon in heroWeapon)
            {
                if (weapon.id == mcjh.weaponId)
                {
                    weapon.eatList = mcjh.eatList;
                }
            }
            Singleton<WeaponModel>.Instance._InitItem = true;
        }

        /// <summary>
        /// Reply to EatWeapon; on success the whole message is handed to updateWeaponEat.
        /// </summary>
        private void Fun_95_9(INetData data)
        {
            var mcjh = new WeaponEatMsg_95_9();
            mcjh.read(data.GetMemoryStream());
            if (mcjh.code != 0)
            {
                ErrorCodeManager.ShowError(mcjh.code);
                return;
            }
            Singleton<WeaponModel>.Instance.updateWeaponEat(mcjh);
        }

        /// <summary>
        /// Reply to sendOneKeyForgeWeapon. It shares updateWeaponForge with the single forge reply
        /// but, unlike Fun_95_3, plays no effect and does not close the waiting view.
        /// </summary>
        private void Fun_95_8(INetData data)
        {
            var msg = new WeaponOneKeyForgeMsg_95_8();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<WeaponModel>.Instance.updateWeaponForge(msg);
        }

        /// <summary>
        /// Reply to sendTakeOffWeapon; on success it updates the model and shows the
        /// WeaponHuanWu_300 text.
        /// </summary>
        private void Fun_95_7(INetData data)
        {
            var mcjh = new WeaponTakeoffMsg_95_7();
            mcjh.read(data.GetMemoryStream());
            if (mcjh.code == 0)
            {
                Singleton<WeaponModel>.Instance.updateWeapon(mcjh);
                MessageManager.Show(LanguageManager.GetWord("WeaponHuanWu_300"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(mcjh.code);
            }
        }

        /*精练*/
        private void Fun_95_5(INetData data)
        {
            var mcjh = new WeaponRefineMsg_95_5();
            mcjh.read(data.GetMemoryStream());
            // The success text and updateAutoStop only follow isSucc == 1; any other isSucc shows
            // the other text, and in both cases the model is updated from the reply. A nonzero
            // code also calls updateAutoStop but skips the model update.
            if (mcjh.code == 0)
            {
                if (mcjh.isSucc == 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("WeaponRefine_400"), MessageManager.ShowType.NORMAL);
                    Singleton<WeaponModel>.Instance.updateAutoStop();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("WeaponRefine_500"), MessageManager.ShowType.NORMAL);
                }
                Singleton<WeaponModel>.Instance.updateWeapon(mcjh);
            }
            else
            {
                ErrorCodeManager.ShowError(mcjh.code);
                Singleton<WeaponModel>.Instance.updateAutoStop();
            }
        }

        /*升级*/
        private void Fun_95_4(INetData data)
        {
            // Reply to sendUpgradeWeapon; the model is only updated when code is 0.
            WeaponUpgradeMsg_95_4 mcjh = new WeaponUpgradeMsg_95_4();
            mcjh.read(data.GetMemoryStream());
            if (mcjh.code == 0)
            {
                Singleton<WeaponModel>.Instance.updateWeaponUpgrade(mcjh);
            }
            else
            {
                ErrorCodeManager.ShowError(mcjh.code);
            }
        }

        /*锻造*/
        private void Fun_95_3(INetData data)
        {
            WeaponForgeMsg_95_3 mcjh = new WeaponForgeMsg_95_3();
            mcjh.read(data.GetMemoryStream());
            if (mcjh.code == 0)
            {
                Singleton<WeaponModel>.Instance.updateWeaponForge(mcjh);
                string effectId = null;
                // The multi value picks the UI effect: 2 and 5 each map to one effect id, and any
                // other value plays no effect.
                if (mcjh.multi == 2)
                {
                    effectId = "21000";
                }
                else if (mcjh.multi == 5)
                {
                    effectId = "21001";
                }
                if (effectId != null)
                {
                    UnityEngine.Vector3 oldPos = UnityEngine.Vector3.zero;
                    // The effect is created at Vector3.zero. The callback then resets its local
                    // position to zero and moves it to the TopUI layer so it draws above the other
                    // UI.
                    EffectMgr.Instance.CreateUIEffect(effectId, oldPos, null, false, (UnityEngine.GameObject go) =>
                        {
                            go.transform.localPosition = UnityEngine.Vector3.zero;
                            NGUITools.SetLayer(go, UnityEngine.LayerMask.NameToLayer("TopUI"));
                        });
                }
            }
            else
            {
                ErrorCodeManager.ShowError(mcjh.code);
                // On failure the model still raises update code 2, so its listeners can refresh.
                Singleton<WeaponModel>.Instance.DataUpdate(2);
            }
            // Runs on success and on failure, so any open WaitingView is closed whether or not the
            // forge worked.
            Singleton<WaitingView>.Instance.CloseView();
        }

        /*装备*/
        private void Fun_95_6(INetData data)
        {
            WeaponPutonMsg_95_6 mcjh = new WeaponPutonMsg_95_6();
            mcjh.read(data.GetMemoryStream());
            if (mcjh.code == 0)
            {
                // The model gets both ids from the reply: the weapon put on and the weapon taken
                // off.
                Singleton<WeaponModel>.Instance.updateWearWeapon(mcjh.putonId, mcjh.takeoffId);
                MessageManager.Show(LanguageManager.GetWord("WeaponHuanWu_200"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(mcjh.code);
            }
        }

        /**激活*/
        private void Fun_95_2(INetData data)
        {
            WeaponActiveMsg_95_2 mcjh = new WeaponActiveMsg_95_2();
            mcjh.read(data.GetMemoryStream());
            if (mcjh.code == 0)
            {
                // On success the one returned weapon is added to the list; the whole list is not
                // fetched again.
                Singleton<WeaponModel>.Instance.addToWeaponList(mcjh.weapon);
            }
            else
            {
                ErrorCodeManager.ShowError(mcjh.code);
            }
        }

        /*武器列表*/
        private void Fun_95_1(INetData data)
        {
            var mcjh = new WeaponInfoMsg_95_1();
            mcjh.read(data.GetMemoryStream());
            // Replaces the model's list with the reply; this handler checks no code field.
            Singleton<WeaponModel>.Instance.updateWeaponList(mcjh.list);
            // The stored callback runs once and is then cleared, so a later list reply that was
            // not requested through sendInfoGet triggers nothing.
            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
        }

        /// <summary>
        /// Only one pending callback is kept. A second sendInfoGet before the reply replaces the
        /// first callback, and calling it with null clears it.
        /// </summary>
        InfoGetCallBack callBack;

        public delegate void InfoGetCallBack();//声明

        /// <summary>
        /// Requests the full weapon list. callBack, if given, fires after Fun_95_1 has stored the
        /// reply in WeaponModel.
        /// </summary>
        public void sendInfoGet(InfoGetCallBack callBack = null)
        {
            this.callBack = callBack;
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_1(msms);
            AppNet.gameNet.send(msms, 95, 1);
        }

        public void sendActiveWeapon(uint id)
        {
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_2(msms, id);
            AppNet.gameNet.send(msms, 95, 2);
        }

        public void sendWearWeapon(uint id)
        {
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_6(msms, id);
            AppNet.gameNet.send(msms, 95, 6);
        }

        public void sendForgeWeapon(uint id)
        {
            // The reply is handled by Fun_95_3, which plays the multi effect and closes the
            // WaitingView.
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_3(msms, id);
            AppNet.gameNet.send(msms, 95, 3);
        }

        public void sendOneKeyForgeWeapon(uint id)
        {
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_8(msms, id);
            AppNet.gameNet.send(msms, 95, 8);
        }

        public void sendUpgradeWeapon(uint id)
        {
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_4(msms, id);
            AppNet.gameNet.send(msms, 95, 4);
        }

        public void sendRefineWeapon(uint id)
        {
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_5(msms, id);
            AppNet.gameNet.send(msms, 95, 5);
        }

        private static global::com.game.module.effect.Effect.EffectCreateCallback cor;

        public void sendTakeOffWeapon(uint id)
        {
            var msms = new System.IO.MemoryStream();
            Module_95.write_95_7(msms, id);
            AppNet.gameNet.send(msms, 95, 7);
        }

        /**武器进阶 吃武器
        * @param weaponid 武器id
        * @param goodsid 物品id
        */
        public void EatWeapon(uint weaponid, uint goodsid)
        {
            var msms = new System.IO.MemoryStream();
            // Sends the weapon id and the material goods id together; the reply arrives in
            // Fun_95_9.
            Module_95.write_95_9(msms, weaponid, goodsid);
            AppNet.gameNet.send(msms, 95, 9);
        }

        /**
         * 取下材料
         * @param weaponid 武器id
         * @param index 位置
         */
        public void TakeOff(uint weaponid, byte index)
        {

            var msms = new System.IO.MemoryStream();
            // index goes out as a single byte naming the material slot to remove; the reply is
            // handled by Fun_95_10.
            Module_95.write_95_10(msms, weaponid, index);
            AppNet.gameNet.send(msms, 95, 10);
        }
    }
}
