/*
 * Requests one page of a ranking and files the reply. ReqRank remembers the type and sends request
 * 20/1 with the type and page. Fun_20_1, which NetListener registers, reads the reply, closes the
 * waiting view and passes the reply to RankMode together with the remembered type.
 */
using System.IO;
using com.game.module.test;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;
using com.game;
using com.game.cmd;

namespace Com.Game.Module.TopList
{
    public class RankControl : BaseControl<RankControl>
    {
        /// <summary>Type of the last 20_1 request; the reply does not carry it.</summary>
        ushort reqType;

        protected override void NetListener()
        {
            AppNet.main.addCMD(CMD.CMD_20_1, Fun_20_1);
        }

        public void ReqRank(ushort type, byte page)
        {
            // There is only one slot, so each reply is filed under the type of the latest request
            // sent.
            reqType = type;
            MemoryStream msdata = new MemoryStream();
            Module_20.write_20_1(msdata, type, page);
            AppNet.gameNet.send(msdata, 20, 1);
        }

        void Fun_20_1(INetData data)
        {
            RankInfoMsg_20_1 msg = new RankInfoMsg_20_1();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<RankMode>.Instance.SetRank(reqType, msg);
        }
    }
}
