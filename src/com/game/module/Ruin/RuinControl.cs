/*
 * Binds the Ruin module's server replies to handlers that decode each message and pass it to
 * RuinMode, which raises the view update for it. Replies that carry a result code show the error
 * through ErrorCodeManager first and stop there, except the revive reply, which also clears
 * RuinMode's pending-revive flag whatever the result. Sell and use replies produce no model update
 * here, only an error or a short message.
 */
using System;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.Public.Message;
using com.game.data;
using com.net;
using com.net.interfaces;
using Proto;
using com.game.Public.Confirm;
namespace com.game.module.Ruin
{
    class RuinControl : BaseControl<RuinControl>
    {

        protected override void NetListener()
        {
            // Each key string is tied to one Fun_109_N handler; the handlers read their own
            // message type from the same stream.
            AppNet.main.addCMD("27905", Fun_109_1);
            AppNet.main.addCMD("27906", Fun_109_2);
            AppNet.main.addCMD("27907", Fun_109_3);
            AppNet.main.addCMD("27908", Fun_109_4);
            AppNet.main.addCMD("27909", Fun_109_5);
            AppNet.main.addCMD("27910", Fun_109_6);
            AppNet.main.addCMD("27911", Fun_109_7);
            AppNet.main.addCMD("27912", Fun_109_8);
            AppNet.main.addCMD("27913", Fun_109_9);
            

        }
        void Fun_109_1(INetData data)
        {
            Debug.Log("109-1");
            RuinInfoMsg_109_1 cmd = new RuinInfoMsg_109_1();
            cmd.read(data.GetMemoryStream());
            Singleton<RuinMode>.Instance.UpdateRuinInfo(cmd);
        }
       

        void Fun_109_2(INetData data)
        {
            Debug.Log("109-2");
            RuinClickMsg_109_2 cmd = new RuinClickMsg_109_2();
            cmd.read(data.GetMemoryStream());
            // On a nonzero code the model is not touched; on success RuinMode raises an update
            // only when an item was used or gained.
            if(cmd.code!=0)
            {
                ErrorCodeManager.ShowError(cmd.code);
                return;
            }
            Singleton<RuinMode>.Instance.UpdateGoodsMsg(cmd); 
            //物品获得 使用
        }

        void Fun_109_3(INetData data)
        {
            RuinGridUpdateMsg_109_3 cmd = new RuinGridUpdateMsg_109_3();
            cmd.read(data.GetMemoryStream());
            
            Debug.Log("109-3 Count:"+cmd.gridList.Count);
            // Each changed grid cell is logged with its coordinates and config id before the whole
            // list goes to the model.
            foreach (var item in cmd.gridList)
            {
                Debug.Log("109-3 "+item.x+" "+item.y+" id:"+item.configId);
            }
            Singleton<RuinMode>.Instance.UpdateRuinGrid(cmd);
        }

        void Fun_109_4(INetData data)
        {
            RuinAttrUpdateMsg_109_4 cmd = new RuinAttrUpdateMsg_109_4();
            cmd.read(data.GetMemoryStream());
            Debug.Log("109-4 "+cmd.key);
            Singleton<RuinMode>.Instance.UpdateRuinProperty(cmd);
        }

        void Fun_109_5(INetData data)
        {
            RuinBagUpdateMsg_109_5 cmd = new RuinBagUpdateMsg_109_5();
            cmd.read(data.GetMemoryStream());
            Debug.Log("109-5 " + cmd.goodsList.Count);
            Singleton<RuinMode>.Instance.UpdateRuinGoods(cmd);
        }

        void Fun_109_6(INetData data)
        {
            RuinGoodsSellMsg_109_6 cmd = new RuinGoodsSellMsg_109_6();
            cmd.read(data.GetMemoryStream());
            // A successful sale changes nothing here; any visible change has to come from a
            // separate bag update.
            if(cmd.code!=0)
            {
                ErrorCodeManager.ShowError(cmd.code);
                return;
            }
            
        }

        void Fun_109_7(INetData data)
        {
            RuinGoodsUseMsg_109_7 cmd = new RuinGoodsUseMsg_109_7();
            cmd.read(data.GetMemoryStream());
            
            if (cmd.code!=0)
            {
                ErrorCodeManager.ShowError(cmd.code);
                return;
            }

            // A successful use only shows a localized notice; the effects arrive as separate grid,
            // attribute or bag updates.
            MessageManager.Show(LanguageManager.GetWord("RuinControl_100"), MessageManager.ShowType.NORMAL); 
        }

        void Fun_109_8(INetData data)
        {
            RuinReviveMsg_109_8 cmd = new RuinReviveMsg_109_8();
            cmd.read(data.GetMemoryStream());
            // Only the error display depends on the code; the flag reset below runs for both
            // outcomes.
            if(cmd.code!=0)
            ErrorCodeManager.ShowError(cmd.code);
            Debug.Log("109-8");

            // Clearing the flag set by SendRevive lets a new revive request go out once this reply
            // has arrived.
            Singleton<RuinMode>.Instance.isSendRevive = false;
        }

        void Fun_109_9(INetData data)
        {
            RuinMonDamageMsg_109_9 cmd = new RuinMonDamageMsg_109_9();
            cmd.read(data.GetMemoryStream());
            Debug.Log("109-9");

            Singleton<RuinMode>.Instance.UpdateRuinTips(cmd);
        }
    }
}
