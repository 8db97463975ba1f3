/*
 * Sends the alchemy-furnace requests of protocol module 60 and routes three of its server messages
 * into ZiFuMode. Each Send or Request method builds a fresh MemoryStream, lets Module_60 write
 * that command's payload, and sends it tagged with module 60 and the command number. NetListener
 * binds message keys to the Fun_60_* handlers. Each handler parses the packet into a message
 * object and passes it to the ZiFuMode singleton, so ZiFuMode keeps the furnace state and this
 * class keeps none. Defender formations are fetched through LingBaoGroupControl rather than module
 * 60.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Trump;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.ZiFu
{
    /// <summary>
    /// Client side of protocol module 60 (the alchemy furnace): the furnace info, the rob list and
    /// the record go to ZiFuMode; sends the furnace actions.
    /// </summary>
    public class ZiFuControl : BaseControl<ZiFuControl>
    {
        /// <summary>
        /// Only commands 1, 8 and 12 get a handler from this class; replies to the other commands
        /// sent below are not bound here.
        /// </summary>
        protected override void NetListener()
        {
            // Each key equals 60 * 256 plus its handler's command number: 15360 + 1 = 15361, 15360
            // + 8 = 15368, 15360 + 12 = 15372.
            AppNet.main.addCMD("15361", Fun_60_1);
            AppNet.main.addCMD("15368", Fun_60_8);
            AppNet.main.addCMD("15372", Fun_60_12);
        }

        /// <summary>
        /// Command 1 carries whatever write_60_1 writes. The furnace info that Fun_60_1 parses ends
        /// up in ZiFuMode.SetZifuInfo.
        /// </summary>
        public void getZifuInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_1(msdata);
            AppNet.gameNet.send(msdata, 60, 1);
        }

        /// <summary>The furnace's defending pets are the ZiFuDefense formation.</summary>
        public void requestPetGroupData()
        {
            // This is not a module 60 request; the ZiFuDefense formation is requested through
            // LingBaoGroupControl.
            Singleton<LingBaoGroupControl>.Instance.SendRequest38_14(TRUMP_GROUP_TYPE.ZiFuDefense);
        }

        /// <summary>Starts refining, guarded by the given pets.</summary>
        public void SendStartRefine(List<PTrumpSet> trumpList)
        {
            // Every send starts from a new stream, so no bytes from an earlier command end up in
            // this payload.
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_3(msdata, trumpList);
            AppNet.gameNet.send(msdata, 60, 3);
        }

        public void SendRefreshAward()
        {
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_4(msdata);
            AppNet.gameNet.send(msdata, 60, 4);
        }

        public void SendFinishRefine()
        {
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_5(msdata);
            AppNet.gameNet.send(msdata, 60, 5);
        }

        public void SendGetReward()
        {
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_6(msdata);
            AppNet.gameNet.send(msdata, 60, 6);
        }

        /// <summary>Buys num more diamond holes.</summary>
        public void SendUnLockHole(byte num)
        {
            // num is a byte, so one request can ask for at most 255 holes.
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_7(msdata, num);
            AppNet.gameNet.send(msdata, 60, 7);
        }

        public void RequestAttackList()
        {
            // The rob list for command 8 comes back through Fun_60_8 into ZiFuMode.SetAttackList.
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_8(msdata);
            AppNet.gameNet.send(msdata, 60, 8);
        }

        public void RequestRefreshAttackList()
        {
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_9(msdata);
            AppNet.gameNet.send(msdata, 60, 9);
        }

        /// <summary>Attacks roleId's furnace with the given pets.</summary>
        public void SendAttack(ulong roleId, List<PTrumpSet> trumpList)
        {
            MemoryStream msdata = new MemoryStream();
            // The target roleId and the attacking pets both go to write_60_10 as the payload of
            // command 10.
            Module_60.write_60_10(msdata, roleId, trumpList);
            AppNet.gameNet.send(msdata, 60, 10);
        }

        /// <summary>A page of the furnace's record of type (ZiFuLogType).</summary>
        public void RequestLog(byte type, byte page)
        {
            // type and page are each a single byte, 0 to 255.
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_12(msdata, type, page);
            AppNet.gameNet.send(msdata, 60, 12);
        }

        public void BuyAttackNum()
        {
            MemoryStream msdata = new MemoryStream();
            Module_60.write_60_13(msdata);
            AppNet.gameNet.send(msdata, 60, 13);
        }

        private void Fun_60_1(INetData data)
        {
            // The message is fully read from the packet stream before ZiFuMode sees it, so
            // SetZifuInfo never gets a half-parsed object.
            ZifuInfoMsg_60_1 msg = new ZifuInfoMsg_60_1();
            msg.read(data.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.SetZifuInfo(msg);
        }

        private void Fun_60_8(INetData data)
        {
            // The handler follows the same parse-then-hand-off path as Fun_60_1, here for the rob
            // list.
            ZifuAttackListMsg_60_8 msg = new ZifuAttackListMsg_60_8();
            msg.read(data.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.SetAttackList(msg);
        }

        private void Fun_60_12(INetData data)
        {
            // The record page is parsed whole and then stored through ZiFuMode.SetLog.
            ZifuLogMsg_60_12 msg = new ZifuLogMsg_60_12();
            msg.read(data.GetMemoryStream());
            Singleton<ZiFuMode>.Instance.SetLog(msg);
        }
    }
}
