/*
 * Turns server messages about wedding-ring goods and ring smelting into calls on the MarryRingMode
 * singleton, and sends the matching smelting requests. NetListener binds each command key to a
 * handler. Each handler reads its proto from the message stream. Failed replies show an error
 * through ErrorCodeManager. Successful ones update the mode, which then notifies its listeners.
 * The send methods write a request into a fresh MemoryStream and send it as module 14 with the
 * given command number.
 */
using System.Collections.Generic;
using com.game;
using com.game.consts;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Role;
using System.IO;
using com.game.module.test;
using com.game.vo;
using Com.Game;
using Com.Game.Module.Equip;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingControl : BaseControl<MarryRingControl>
    {
        public MarryRingControl()
        {
        }

        /// <summary>
        /// Each key equals module * 256 + command of its handler's name. For example, 14 * 256 + 41
        /// = 3625 for Fun_14_41, and 5 * 256 + 1 = 1281 for Fun_5_1.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("1281", Fun_5_1); //goodsinfo
            AppNet.main.addCMD("1282", Fun_5_2); //goodsdelect
            AppNet.main.addCMD("3625", Fun_14_41); //强化次数
            AppNet.main.addCMD("3626", Fun_14_42); //强化属性刷新
            AppNet.main.addCMD("3627", Fun_14_43); //强化结果
            AppNet.main.addCMD("3628", Fun_14_44); //洗练结果
            AppNet.main.addCMD("3629", Fun_14_45); //洗练属性
            AppNet.main.addCMD("3631", Fun_14_47);//重置洗炼属性
            AppNet.main.addCMD("3632", Fun_14_48);//属性共鸣
        }

        /// <summary>
        /// Replaces the mode's whole StrengthList with the received attribute list, unlike
        /// Fun_14_45, which appends to it.
        /// </summary>
        private void Fun_14_48(INetData receiveData)
        {
            SmeltRingRefreshedMultAttrsMsg_14_48 proto = new SmeltRingRefreshedMultAttrsMsg_14_48();
            proto.read(receiveData.GetMemoryStream());
            Singleton<MarryRingMode>.Instance.UpdateStrengthList(proto.list);
        }

        /// <summary>
        /// Reply to Reset. Only a non-zero code has an effect here: the error is shown and the
        /// model is not touched.
        /// </summary>
        private void Fun_14_47(INetData receiveData)
        {
            SmeltResetRingAttrMsg_14_47 proto = new SmeltResetRingAttrMsg_14_47();
            proto.read(receiveData.GetMemoryStream());
            if (proto.code != 0)
            {
                ErrorCodeManager.ShowError(proto.code);
            }
        }

        /// <summary>
        /// Goods messages are shared with other storage areas. Only those with repos 10 reach the
        /// ring list, and the mode checks repos again itself.
        /// </summary>
        private void Fun_5_1(INetData data)
        {
            GoodsInfoMsg_5_1 proto = new GoodsInfoMsg_5_1();
            proto.read(data.GetMemoryStream());

            if (proto.repos == 10)
                Singleton<MarryRingMode>.Instance.UpdateMarryRingList(proto);
        }

        /// <summary>
        /// Removal counterpart of Fun_5_1, filtered on the same repos value.
        /// </summary>
        private void Fun_5_2(INetData data)
        {
            GoodsDeleteMsg_5_2 proto = new GoodsDeleteMsg_5_2();
            proto.read(data.GetMemoryStream());

            if (proto.repos == 10)
                Singleton<MarryRingMode>.Instance.UpdateMarryRingList(proto);
        }

        /// <summary>
        /// Stores the raw count from the server. MarryRingMode.getRemainTime later subtracts it
        /// from the player's level.
        /// </summary>
        private void Fun_14_41(INetData data)
        {
            SmeltRingStrenTimesMsg_14_41 proto = new SmeltRingStrenTimesMsg_14_41();
            proto.read(data.GetMemoryStream());
            Singleton<MarryRingMode>.Instance.updateStrengthNum(proto.n);
        }

        private void Fun_14_42(INetData data)
        {
            SmeltRingStrenRefreshAttrMsg_14_42 proto = new SmeltRingStrenRefreshAttrMsg_14_42();
            proto.read(data.GetMemoryStream());
            Singleton<MarryRingMode>.Instance.updateAttr(proto);
        }

        /// <summary>
        /// Reply to sendStrength. On success the mode clears its accumulated StrengthList, so later
        /// auto results start from an empty list.
        /// </summary>
        private void Fun_14_43(INetData data)
        {
            SmeltStrenRingMsg_14_43 proto = new SmeltStrenRingMsg_14_43();
            proto.read(data.GetMemoryStream());
            if (proto.code != 0)
            {
                ErrorCodeManager.ShowError(proto.code);
            }
            else
            {
                Singleton<MarryRingMode>.Instance.UpdateStrength();
            }
        }

        /// <summary>
        /// Reply to sendRefresh. Only errors are handled here; refreshed attributes arrive
        /// separately through Fun_14_42.
        /// </summary>
        private void Fun_14_44(INetData data)
        {
            SmeltRefeshRingAttrMsg_14_44 proto = new SmeltRefeshRingAttrMsg_14_44();
            proto.read(data.GetMemoryStream());
            if (proto.code != 0)
            {
                ErrorCodeManager.ShowError(proto.code);
            }
        }

        /// <summary>
        /// Reply to sendDraw. On any failure the strength view's auto mode is switched off and its
        /// list redrawn, so an automatic loop stops. Code 1473 opens the get-item guide for goods
        /// 100120 instead of showing an error text. On success the received attributes are appended
        /// to the mode's StrengthList.
        /// </summary>
        private void Fun_14_45(INetData data)
        {
            SmeltDrawRingAttrMsg_14_45 proto = new SmeltDrawRingAttrMsg_14_45();
            proto.read(data.GetMemoryStream());
            if (proto.code != 0)
            {
                if (proto.code == 1473)
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100120u);
                    Singleton<MarryRingStrengthView>.Instance.IsAutoStrength = false;
                    Singleton<MarryRingStrengthView>.Instance.IsAutoSend = false;
                    Singleton<MarryRingStrengthView>.Instance.updateAutoStrengthList();
                }
                else
                {
                    ErrorCodeManager.ShowError(proto.code);
                    Singleton<MarryRingStrengthView>.Instance.IsAutoStrength = false;
                    Singleton<MarryRingStrengthView>.Instance.IsAutoSend = false;
                    Singleton<MarryRingStrengthView>.Instance.updateAutoStrengthList();
                }
            }
            else
            {
                Singleton<MarryRingMode>.Instance.UpdateAutoStrengthList(proto.list);
            }
        }

        /// <summary>
        /// A null indexList is replaced by an empty list, so write_14_43 always receives a list.
        /// With type defaulting to 1, a plain call sendStrength(true) sends type 1 and no indexes.
        /// </summary>
        public void sendStrength(bool isStren, byte type = 1, List<byte> indexList = null)
        {
            if (indexList == null)
            {
                indexList = new List<byte>();
            }
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_43(stream, type, indexList, isStren);
            AppNet.gameNet.send(stream, 14, 43);
        }

        public void sendRefresh()
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_44(stream);
            AppNet.gameNet.send(stream, 14, 44);
        }

        public void sendDraw(byte type, byte color = 0)
        {
            MemoryStream stream = new MemoryStream();
            Module_14.write_14_45(stream, type, color);
            AppNet.gameNet.send(stream, 14, 45);
        }

        /// <summary>
        /// Sends an empty body: command 14/47 carries no fields.
        /// </summary>
        public void Reset()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 14, 47);
        }
    }
}
