/*
 * Sends three temper requests for an item slot to the game server and handles their replies. Each
 * Request method writes its arguments into a fresh MemoryStream through Module_14 and sends it
 * under module 14 with its own sub-command, 64, 65 or 66. NetListener binds the reply handler for
 * each of those to a command key. Every handler decodes the reply, closes the WaitingView and, on
 * a nonzero code, shows the error through ErrorCodeManager. Only the temper and upgrade replies go
 * on to refresh PolishMode.
 */
using com.game;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Proto;
using com.game.manager;
using com.game.module.test;
using Com.Game;

namespace Assets.Scripts.com.game.module.Alchemy.Temper
{
    internal class TemperControl : BaseControl<TemperControl>
    {
        public TemperControl() {}

        protected override void NetListener()
        {
            // The three keys are bound in order to the 64, 65 and 66 reply handlers.
            AppNet.main.addCMD("3648", Fun_14_64);
            AppNet.main.addCMD("3649", Fun_14_65);
            AppNet.main.addCMD("3650", Fun_14_66);
        }


        #region 淬火升级
        public void Fun_14_66(INetData receiveData)
        {
            Debug.Log("Fun14-66");
            SmeltTemperUpgradeMsg_14_66 data = new SmeltTemperUpgradeMsg_14_66();
            data.read(receiveData.GetMemoryStream());

            // The waiting view is closed before the code check, so it goes away on failure as well
            // as on success.
            Singleton<WaitingView>.Instance.CloseView();
            if (data.code != 0)
            {
                //错误提示
                ErrorCodeManager.ShowError(data.code);
                return;
            }
            // 刷新界面
            Singleton<PolishMode>.Instance.UpdateSmeltPolishUpgrade();
        }

        public void Request14_66(byte pos, byte slot)
        {
            Debug.Log("Send14-66");
            MemoryStream memoryStream = new MemoryStream();
            // pos and slot go straight to the writer, and the reply is handled by Fun_14_66.
            Module_14.write_14_66(memoryStream, pos, slot);
            AppNet.gameNet.send(memoryStream, 14, 66);
        }
        #endregion

        #region 淬火
        public void Request14_64(byte pos, byte slot, bool isautobuy, List<uint> locks)
        {
            Debug.Log("Send14-64");
            MemoryStream memoryStream = new MemoryStream();
            // The auto-buy flag and the locks list are written along with pos and slot, so the
            // reply is handled by Fun_14_64.
            Module_14.write_14_64(memoryStream, pos, slot, isautobuy, locks);
            AppNet.gameNet.send(memoryStream, 14, 64);
        }                               //14-64淬火

        public void Fun_14_64(INetData receiveData)
        {
            Debug.Log("Fun14-64");
            // The reply is decoded with the SmeltPolishMsg_14_11 layout, and only its code field
            // is read here.
            SmeltPolishMsg_14_11 data = new SmeltPolishMsg_14_11();
            data.read(receiveData.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();
            if (data.code != 0)
            {
                //错误提示
                ErrorCodeManager.ShowError(data.code);
                // Unlike the other handlers, the failure path still refreshes the polish view,
                // passing true, while success passes false below.
                Singleton<PolishMode>.Instance.UpdatePolish(true);
                return;
            }
            Singleton<PolishMode>.Instance.UpdatePolish(false);
        }
        #endregion


        #region 保存
        public void Request14_65(byte pos, byte slot)                              //向服务器请求保存
        {
            Debug.Log("Send14-65");
            MemoryStream memoryStream = new MemoryStream();
            Module_14.write_14_65(memoryStream, pos, slot);
            AppNet.gameNet.send(memoryStream, 14, 65);
        }                               //14-65保存


        public void Fun_14_65(INetData receiveData)
        {
            Debug.Log("Fun14-65");
            SmeltTemperSaveMsg_14_65 data = new SmeltTemperSaveMsg_14_65();
            data.read(receiveData.GetMemoryStream());

            Singleton<WaitingView>.Instance.CloseView();
            // After a successful save nothing else is done once the waiting view has closed.
            if (data.code != 0)
            {
                //错误提示
                ErrorCodeManager.ShowError(data.code);
                return;
            }
        }
        #endregion //保存
    }
}
