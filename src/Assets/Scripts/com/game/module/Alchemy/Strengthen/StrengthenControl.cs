/*
 * Sends equipment strengthen and strengthen-upgrade requests for one equipment slot to the game
 * server, and handles the two replies. NetListener registers Fun_14_1 and Fun_14_6 as reply
 * handlers. startStren and equipUpgrade write their request body into a MemoryStream and send it
 * as module 14, commands 1 and 6. Each handler closes the waiting overlay and reports success
 * (code 0) to StrengthenMode. On success it plays a UI sound with an effect or a message; on any
 * other code it shows the error code.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.sound;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Com.Game.Module.Waiting;
using System.IO;
using Com.Game.Module.Role;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    class StrengthenControl : BaseControl<StrengthenControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("3585", Fun_14_1);
            AppNet.main.addCMD("3590", Fun_14_6);
        }
        //强化返回
        private void Fun_14_1(INetData data)
        {
            SmeltStrenMsg_14_1 msg = new SmeltStrenMsg_14_1();
            msg.read(data.GetMemoryStream());
            // The waiting overlay is closed first, so failure also unblocks the UI.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                // Within a successful reply, msg.result only chooses which of the two UI effects
                // plays.
                if (msg.result)
                {
                    EffectMgr.Instance.CreateUIEffect("30002");
                }
                else
                {
                    EffectMgr.Instance.CreateUIEffect("30010");
                }
                // If the slot lookup returns null, the new rate is not stored, but the sound and
                // the StrengthenMode notification still happen.
                PEquipPos equipPos = Singleton<RoleMode>.Instance.GetEquipPos(msg.pos);
                if (equipPos != null)
                {
                    equipPos.strenRate = msg.strenRate;
                }
                SoundMgr.Instance.PlayUIAudio("3001");
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // The mode is told the outcome once the slot's rate is stored, so the view shows it.
            Singleton<StrengthenMode>.Instance.OnStren(msg.code == 0);
        }
        //装备强化升级返回
        private void Fun_14_6(INetData data)
        {
            SmeltUpgradeMsg_14_6 msg = new SmeltUpgradeMsg_14_6();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            // Unlike Fun_14_1, the mode is notified before the message and sound are shown, and no
            // slot data is updated here.
            Singleton<StrengthenMode>.Instance.OnStren(msg.code == 0);
            if (msg.code == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("AlchemyControl_100"), MessageManager.ShowType.NORMAL);
                SoundMgr.Instance.PlayUIAudio("3001");
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        /// <summary>
        /// 装备强化升级
        /// </summary>
        /// <param name="pos"></param>
        public void equipUpgrade(byte pos)
        {
            //装备强化升级预提示
            Singleton<EquipmentUpAlert>.Instance.setViweData(pos, EquipmentUpType.Upgrade);
            // The alert gets the slot and upgrade type before the request goes out; the reply
            // arrives later in Fun_14_6.
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_6(stream, pos);
            AppNet.gameNet.send(stream, 14, 6);
        }
        /// <summary>
        /// pos, n and isAutoBuy go to write_14_1 unchanged, and no waiting view is opened here even
        /// though the reply handler closes one.
        /// </summary>
        public void startStren(byte pos, byte n, bool isAutoBuy)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_1(stream, pos, n, isAutoBuy);
            AppNet.gameNet.send(stream, 14, 1);
        }
    }
}
