/*
 * Sends equipment polish and polish-upgrade requests to the game server and handles the replies.
 * NetListener binds two command keys to the reply handlers. Request14_11 and Request14_12 have
 * Module_14 write their arguments into a MemoryStream, then send it on module 14 with the matching
 * SmeltCMD value. Each handler reads its message and stops after showing the error when the code
 * is nonzero. Otherwise it plays the polish effect on PolishView and passes the result to
 * PolishMode.
 */
using System.IO;
using com.game;
using com.game.cmd;
using com.game.vo;
using UnityEngine;
using Com.Game.Module.Role;
using Proto;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Guild;
using com.net.interfaces;
using com.net;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>
    /// 炼化勇气控制器
    /// </summary>
    class PolishControl : BaseControl<PolishControl>
    {
        public PolishControl()
        {
        }

        protected override void NetListener()
        {
            // Replies arrive as callbacks keyed by string, and each key is routed to the handler
            // that reads the matching message type.
            AppNet.main.addCMD("3595", new NetMsgCallback(Fun_14_11));
            AppNet.main.addCMD("3596", new NetMsgCallback(Fun_14_12));
        }

        /// <summary>
        /// 请求单个装备炼化请求
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="time"></param>
        /// <param name="isautobuy"></param>
        public void Request14_11(byte pos, byte time,bool isautobuy)
        {
            var ms = new MemoryStream();
            Module_14.write_14_11(ms, pos, time,isautobuy);
            AppNet.gameNet.send(ms, 14, (int)SmeltCMD.CMD_SMELT_POLISH);
        }

        public void Fun_14_11(INetData receiveData)
        {
            SmeltPolishMsg_14_11 msg = new SmeltPolishMsg_14_11();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code means the server rejected the polish. Returning here skips both the
            // effect and the PolishMode update, so the view keeps its current attributes.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            //播单炼化特效
            Singleton<PolishView>.Instance.AddPolishEffect();
            //发消息更新界面
            Singleton<PolishMode>.Instance.updateOneEquipAttr(msg.pos,msg.attrs);
        }


        /// <summary>
        /// 请求装备炼化升级
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="isautobuy"></param>
        public void Request14_12(byte pos,bool isautobuy)
        {
            var ms = new MemoryStream();
            Module_14.write_14_12(ms, pos,isautobuy);
            AppNet.gameNet.send(ms, 14, (int)SmeltCMD.CMD_SMELT_UPGRADE);
        }

        public void Fun_14_12(INetData receiveData)
        {
            SmeltPolishUpgradeMsg_14_12 msg = new SmeltPolishUpgradeMsg_14_12();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the upgrade reply shows a localized notice, and it appears before the effect
            // plays and the stored level changes.
            MessageManager.Show(LanguageManager.GetWord("PolishControl_200"), MessageManager.ShowType.NORMAL);
            //播放升级特效
            Singleton<PolishView>.Instance.AddPolishEffect();
            //发消息更新数据
            Singleton<PolishMode>.Instance.updateEquipPolishLvl(msg.pos, msg.polishLvl);
        }

    }
}
