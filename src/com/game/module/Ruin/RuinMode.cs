/*
 * Holds the Ruin module's outgoing requests, update codes and table lookups. RuinControl hands
 * each decoded server message to an Update method, which raises it to listeners with one of the
 * UPDATE_ codes and the message as parameter. The Send methods each write one request with
 * Module_109 into a fresh stream and send it under module 109 with the matching sub-id.
 * isSendRevive is set by SendRevive and cleared by RuinControl when the revive reply arrives.
 */
using System.Collections.Generic;
using com.net;
using Proto;
using com.game.module.test;
using System.IO;
using com.game.data;
using com.game.manager;
using UnityEngine;
namespace com.game.module.Ruin
{
    class RuinMode : BaseMode<RuinMode>
    {
        /// <summary>
        /// Each code is passed to DataUpdateWithParam together with the message it describes; the
        /// tips code is 9, not 6, and matches the damage message's sub-id.
        /// </summary>
        public const int UPDATE_RUIN_INFO = 1;
        public const int UPDATE_GOODS_MSG = 2;
        public const int UPDATE_RUIN_GIRD = 3;
        public const int UPDATE_RUIN_PROPERTY = 4;
        public const int UPDATE_RUIN_GOODS = 5;
        public const int UPDATE_RUIN_TIPS = 9;
        // The codes by the names RuinView switches on.
        public enum DATAUPDATA { RuinInfo = UPDATE_RUIN_INFO, RuinError = UPDATE_GOODS_MSG, RuinGrid = UPDATE_RUIN_GIRD, RuinAttr = UPDATE_RUIN_PROPERTY, RuinBag = UPDATE_RUIN_GOODS, RuinMonDamage = UPDATE_RUIN_TIPS }
        // Ruin item types; a card (type 2, like item 20012) turns up a random item when used.
        public enum RUIN_ITEM_TYPE { CARD = 2 }
        //是否 可以发送复活
        public bool isSendRevive = false;

        RuinInfoMsg_109_1 Tem_RuinInfo;
        public void UpdateRuinInfo(RuinInfoMsg_109_1 msg)
        {
            DataUpdateWithParam(UPDATE_RUIN_INFO, msg);
        }
        public void UpdateGoodsMsg(RuinClickMsg_109_2 msg)
        {
            // A click reply with nothing used and nothing gained raises no update at all.
            if (msg.useGoods != 0 || msg.getGoods != 0)
            {
                DataUpdateWithParam(UPDATE_GOODS_MSG, msg);
            }
        }
        public void UpdateRuinGrid(RuinGridUpdateMsg_109_3 msg)
        {
            DataUpdateWithParam(UPDATE_RUIN_GIRD, msg);
        }
        public void UpdateRuinProperty(RuinAttrUpdateMsg_109_4 msg)
        {
            DataUpdateWithParam(UPDATE_RUIN_PROPERTY, msg);
        }
        public void UpdateRuinGoods(RuinBagUpdateMsg_109_5 msg)
        {
            DataUpdateWithParam(UPDATE_RUIN_GOODS, msg);
        }
        public void UpdateRuinTips(RuinMonDamageMsg_109_9 msg)
        {
            DataUpdateWithParam(UPDATE_RUIN_TIPS, msg);
        }
        //发送进入废墟
        public void SendRuinInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_109.write_109_1(stream);
            AppNet.gameNet.send(stream, 109, 1);
        }
        //发送点击格子
        public void SendRuinClick(byte x, byte y)
        {
            Debug.Log("Send:X "+x+" "+y);
            // Each request uses its own stream; the second send argument is the sub-id and matches
            // the write_109_N method used.
            MemoryStream stream = new MemoryStream();
            Module_109.write_109_2(stream, x, y);
            AppNet.gameNet.send(stream, 109, 2);
        }
        //发送卖出物品 位置
        public void SendSellGoods(byte pos)
        {
            Debug.Log("send 109-6 "+pos);
            MemoryStream stream = new MemoryStream();
            // The sale always goes out with the extra argument 1 alongside the bag position.
            Module_109.write_109_6(stream, pos, 1);
            AppNet.gameNet.send(stream, 109, 6);
        }
        //发送使用物品 位置x，y 默认外200 怪物自己
        public void SendUseGoods(byte pos, byte x = 200, byte y = 200)
        {
            Debug.Log("send 109-7 " + pos+" "+x+" "+y);
            MemoryStream stream = new MemoryStream();
            Module_109.write_109_7(stream, pos, x, y);
            AppNet.gameNet.send(stream, 109, 7);
        }
        //复活
        //t 0:钻石 1:道具
        public void SendRevive(byte t)
        {
            // Set before sending so callers can check it to skip duplicate revive requests until
            // the reply clears it.
            isSendRevive = true;
            Debug.Log("send 109-8 ");
            MemoryStream stream = new MemoryStream();
            Module_109.write_109_8(stream, t);
            AppNet.gameNet.send(stream, 109, 8);
        }
        public SysRuinVo GetRuinVo(int RuinID)
        {
            // Scans the whole SysRuinVo list by id and returns null when no row matches.
            List<SysRuinVo> temList = BaseDataMgr.instance.GetDataListByType<SysRuinVo>();
            foreach (var item in temList)
            {
                if (item.id == RuinID)
                {
                    return item;
                }
            }
            return null;
        }
        public SysRuinItemVo GetGoods(uint id)
        {
            // Returns whatever the table lookup gives for the id; RuinTipsView checks this result
            // for null.
            SysRuinItemVo temVo = BaseDataMgr.instance.GetDataById<SysRuinItemVo>(id);//废墟各个道具数据
            return temVo;
        }
        //废墟怪物装备数据
        public SysRuinMonsterVo GetMonster(uint id)
        {
            return BaseDataMgr.instance.GetDataById<SysRuinMonsterVo>(id);
        }
    }
}
