/*
 * Handles network traffic for the dungeon auto-hang feature. SendDungeon and SendEnter write
 * through Module_8 writers and send module 8 sub-commands 52 and 54. Four reply handlers
 * registered in NetListener decode the server's answers. The owner and invite replies update
 * MPAutomaticKillMode, which notifies views. The dungeon and enter replies only show an error when
 * their code is positive.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.map;
using com.game.utils;
using Proto;
using UnityEngine;
using com.net.interfaces;
using com.game.vo;
using Com.Game.Module.Waiting;
using com.game.Public.Message;

namespace Com.Game.Module.MPAutomaticKill
{
    class MPAutomaticKillControl : BaseControl<MPAutomaticKillControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("2100", Fun_8_52);
            AppNet.main.addCMD("2101", Fun_8_53);
            AppNet.main.addCMD("2102", Fun_8_54);
            AppNet.main.addCMD("2103", Fun_8_55);
        }

        void Fun_8_55(INetData data)
        {
            DungeonHangOwnerMsg_8_55 msg = new DungeonHangOwnerMsg_8_55();
            msg.read(data.GetMemoryStream());

            // An isSelf value of 1 means true, and the setter raises UPDATE_ISMYCOPYMAP so
            // MPAutomaticKillFight shows or hides its add button.
            Singleton<MPAutomaticKillMode>.Instance.isMyCopyMap = (msg.isSelf == 1);
        }

        void Fun_8_54(INetData data)
        {
            DungeonHangEnterMsg_8_54 msg = new DungeonHangEnterMsg_8_54();
            msg.read(data.GetMemoryStream());

            // Only a code above 0 is reported, and a successful reply does nothing here.
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        void Fun_8_53(INetData data)
        {
            DungeonHangInviteMsg_8_53 msg = new DungeonHangInviteMsg_8_53();
            msg.read(data.GetMemoryStream());

            // Stores the inviter so that SendEnter can later send that inviteId.
            Singleton<MPAutomaticKillMode>.Instance.OnInvite(msg);
        }

        /// <summary>
        /// The WaitingView opened by MPAutomaticKillView.OnOkClick is closed before the code check,
        /// so it goes away on success and on failure.
        /// </summary>
        void Fun_8_52(INetData data)
        {
            //地下城触发挂机
            Singleton<WaitingView>.Instance.CloseView();
            DungeonHangDungeonMsg_8_52 msg = new DungeonHangDungeonMsg_8_52();
            msg.read(data.GetMemoryStream());
            if (msg.code > 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void SendDungeon(List<ulong> friendIds)
        {
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_52(stream, friendIds);
            AppNet.gameNet.send(stream, 8, 52);
            // The notice appears right after sending, without waiting for the reply, and only when
            // friends were chosen; an empty list sends silently.
            if (friendIds != null && friendIds.Count > 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MPAutomaticKillControl_100"), MessageManager.ShowType.NORMAL);
            }
        }

        public void SendEnter()
        {
            MemoryStream stream = new MemoryStream();
            // Sends whatever inviteId OnInvite stored last.
            Module_8.write_8_54(stream, Singleton<MPAutomaticKillMode>.Instance.inviteId);
            AppNet.gameNet.send(stream, 8, 54);
        }

    }
}
