// UTF8编码，中文注释
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.debug;
using com.net.interfaces;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Equip
{
    public class Equip1Control : BaseControl<Equip1Control>
    {
        protected override void NetListener()
        {
            // Each string key is bound to the handler that parses the matching server reply.
            AppNet.main.addCMD("3589", Fun_14_5);

            AppNet.main.addCMD("1286", Fun_5_6);
            AppNet.main.addCMD("1287", Fun_5_7);
        }

        public void EquipDestroy(List<PCustomDataType.PKeyValue> destroyItems)
        {
            var ms = new MemoryStream();
            // Serializes the items to destroy; the reply is handled in Fun_14_5.
            Module_14.write_14_5(ms, destroyItems);
            AppNet.gameNet.send(ms, 14, 5);
        }

        private void Fun_14_5(INetData data)
        {
            var msg = new SmeltDestroyMsg_14_5();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                // A callback set on the destroy view takes over the success path: it runs once, is
                // cleared so it cannot fire again, and the view closes.
                if (Singleton<EquipDestroyView>.Instance.updateCallback != null)
                {
                    Singleton<EquipDestroyView>.Instance.updateCallback();
                    Singleton<EquipDestroyView>.Instance.updateCallback = null;

                    Singleton<EquipDestroyView>.Instance.CloseView();
                }
                else
                {
                    // Without a callback, the mode raises its destroy event and the returned goods
                    // are shown in the new-items alert.
                    Singleton<Equip1Mode>.Instance.UpdateEquipDestroy();

                    com.game.module.test.Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addPKeyValueList(msg.goods);
                    com.game.module.test.Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                }
                // Logged on every successful reply, whichever branch ran.
                StatisLog.SendNewbieStep(10410);
            }
            else
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        // 穿戴装备
        public void requestTakeOnEquip(uint id, byte repos, byte set = 1)
        {
            var ms = new MemoryStream();
            // set defaults to 1 when the caller omits it.
            Module_5.write_5_6(ms, id, repos,set);
            AppNet.gameNet.send(ms, 5, 6);
        }

        private void Fun_5_6(INetData data)
        {
            var msg = new GoodsPutonMsg_5_6();
            msg.read(data.GetMemoryStream());
            // Success needs no handling here; only a non-zero code is reported.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        //脱下装备
        public void requestTakeOffEquip(uint id, byte set)
        {
            var ms = new MemoryStream();
            Module_5.write_5_7(ms, id, set);
            AppNet.gameNet.send(ms, 5, 7);
        }

        private void Fun_5_7(INetData data)
        {
            var msg = new GoodsTakeoffMsg_5_7();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // Unlike put-on, a successful take-off shows a confirmation message.
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ClosetControl_100"));
            }
        }

    }
}
