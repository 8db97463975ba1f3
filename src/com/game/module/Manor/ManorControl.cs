/*
 * Connects the manor screens to the server. NetListener binds nine command keys to handlers, one
 * each. Every handler reads the stream into its message type and then shows an error, closes a
 * view, or passes the data to ManorMode, which raises the update events the views listen for. The
 * public methods write a request into a fresh stream and send it under module 104 with a sub-id.
 * GetInfo and ChooseSide open the waiting overlay, and Fun_104_1 and Fun_104_9 are the handlers
 * that close it.
 */
using com.net.interfaces;
using UnityEngine;
using Proto;
using System.IO;
using com.game.vo;
using Com.Game.Module.Waiting;
using Com.Game.Module.Guild;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;

namespace com.game.module.Manor
{
    class ManorControl : BaseControl<ManorControl>
    {
        protected override void NetListener()
        {
            // The keys are bound in the same order as the handlers Fun_104_1 to Fun_104_9. The
            // handler names match the sub-ids used by the send calls below.
            AppNet.main.addCMD("26625", Fun_104_1);
            AppNet.main.addCMD("26626", Fun_104_2);
            AppNet.main.addCMD("26627", Fun_104_3);
            AppNet.main.addCMD("26628", Fun_104_4);
            AppNet.main.addCMD("26629", Fun_104_5);
            AppNet.main.addCMD("26630", Fun_104_6);
            AppNet.main.addCMD("26631", Fun_104_7);
            AppNet.main.addCMD("26632", Fun_104_8);
            AppNet.main.addCMD("26633", Fun_104_9);
        }

        void Fun_104_9(INetData data)
        {
            // The overlay is closed before the code check, so it also goes away when the server
            // returns an error.
            Singleton<WaitingView>.Instance.CloseView();
            ManorChooseSideMsg_104_9 msg = new ManorChooseSideMsg_104_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The side-select dialog closes only when the code is 0.
            Singleton<ManorSelectDefView>.Instance.CloseView();
        }

        void Fun_104_8(INetData data)
        {
            ManorGetGiftMsg_104_8 msg = new ManorGetGiftMsg_104_8();
            msg.read(data.GetMemoryStream());
            // Only a failure shows anything. A successful gift claim changes no state here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        void Fun_104_7(INetData data)
        {
            ManorManorWarSelfKillMsg_104_7 msg = new ManorManorWarSelfKillMsg_104_7();
            msg.read(data.GetMemoryStream());

            // The kill count is forwarded unchanged as UPDATE_SELF_KILL.
            Singleton<ManorMode>.Instance.OnSelfKill(msg.num);
        }

        void Fun_104_6(INetData data)
        {
            ManorManorWarInfoMsg_104_6 msg = new ManorManorWarInfoMsg_104_6();
            msg.read(data.GetMemoryStream());

            Singleton<ManorMode>.Instance.OnManorWarInfo(msg);
        }

        void Fun_104_5(INetData data)
        {
            ManorBattleResultMsg_104_5 msg = new ManorBattleResultMsg_104_5();
            msg.read(data.GetMemoryStream());

            // Only the result byte is used. ManorMode plays one effect for 1 and another for any
            // other value.
            Singleton<ManorMode>.Instance.ReciveChallengeResult(msg.result);
        }

        void Fun_104_4(INetData data)
        {
            ManorBuffWarInfoMsg_104_4 msg = new ManorBuffWarInfoMsg_104_4();
            msg.read(data.GetMemoryStream());

            Singleton<ManorMode>.Instance.BuffWarInfo(msg);
        }

        void Fun_104_3(INetData data)
        {
            ManorAuctionMsg_104_3 msg = new ManorAuctionMsg_104_3();
            msg.read(data.GetMemoryStream());
            // When the bid fails, neither the guild fund nor the manor list is touched.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // The fund carried by the bid reply goes to GuildMode first. After that, ManorMode
            // writes the new price into the matching manor entry.
            Singleton<GuildMode>.Instance.UpdateBuyFund(msg.fund);
            Singleton<ManorMode>.Instance.OnAuction(msg);
        }

        void Fun_104_2(INetData data)
        {
            ManorStateMsg_104_2 msg = new ManorStateMsg_104_2();
            msg.read(data.GetMemoryStream());

            Singleton<ManorMode>.Instance.OnState(msg.state);
        }

        void Fun_104_1(INetData data)
        {
            Singleton<WaitingView>.Instance.CloseView();
            ManorInfoMsg_104_1 msg = new ManorInfoMsg_104_1();
            msg.read(data.GetMemoryStream());

            // The whole manor list replaces the one ManorMode held before.
            Singleton<ManorMode>.Instance.OnInfo(msg.list);
        }

        public void GetInfo(uint mapId)
        {
            // The overlay stays up until Fun_104_1 runs.
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            Module_104.write_104_1(stream,mapId);
            AppNet.gameNet.send(stream, 104, 1);
        }

        public void Auction(uint mapId,uint auctionPrice)
        {
            MemoryStream stream = new MemoryStream();
            Module_104.write_104_3(stream, mapId, auctionPrice);
            AppNet.gameNet.send(stream, 104, 3);
        }

        public void GetGift(uint mapId)
        {
            MemoryStream stream = new MemoryStream();
            Module_104.write_104_8(stream, mapId);
            AppNet.gameNet.send(stream, 104, 8);
        }

        public void ChooseSide(uint mapId,byte side)
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            // The side byte is 1 for attack and 0 otherwise, as ManorSelectDefView builds it.
            Module_104.write_104_9(stream, mapId,side);
            AppNet.gameNet.send(stream, 104, 9);
        }
    }
}
