/*
 * Network side of the daily dungeon for module 8. It registers handlers for commands 2098, 2099
 * and 2106, which match 8*256 plus 50, 51 and 58, the same pairs named in the handlers. Each
 * handler reads its Proto message and passes the result to DailyDungeonMode. GetInfo and
 * BuyExpCount send the requests whose replies arrive through Fun_8_51 and Fun_8_58.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using System.IO;

namespace Assets.Scripts.com.game.module.DungeonEnter
{
    class DailyDungeonControl : BaseControl<DailyDungeonControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("2098", Fun_8_50);
            AppNet.main.addCMD("2099", Fun_8_51);
            AppNet.main.addCMD("2106", Fun_8_58);
        }

        /// <summary>
        /// 购买经验次数
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_8_58(INetData receiveData)
        {
            // The reply to BuyExpCount. A code of 0 updates the remaining and bought counts, and
            // any other code is shown through ErrorCodeManager.
            Proto.DungeonBuyExpDungeonCountMsg_8_58 msg = new Proto.DungeonBuyExpDungeonCountMsg_8_58();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<DailyDungeonMode>.Instance.UpdateExpBuyCount(msg.remainCount, msg.buyCount);
            }
            else {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 副本进度子弹窗口（采集奖励子窗口）
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_8_50(INetData receiveData)
        {
            Proto.DungeonProgressDailyMsg_8_50 msg = new Proto.DungeonProgressDailyMsg_8_50();
            msg.read(receiveData.GetMemoryStream());
            // Passes the progress message to the mode without checking it for errors.
            Singleton<DailyDungeonMode>.Instance.UpdateDungeonProcess(msg.type,msg.wave,msg.waveSum,msg.rewardN,msg.rewardData,msg.extraParam);
        }

        /// <summary>
        /// 副本信息窗口
        /// </summary>
        /// <param name="receiveData"></param>
        private void Fun_8_51(INetData receiveData)
        {
            Proto.DungeonInfoDailyMsg_8_51 msg = new Proto.DungeonInfoDailyMsg_8_51();
            msg.read(receiveData.GetMemoryStream());
            // Called for the reply to GetInfo (8/51); this handler checks no error code.
            Singleton<DailyDungeonMode>.Instance.UpdateDungeonInfo(msg.remain, msg.list, msg.type, msg.buyCount);
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        internal void GetInfo(uint type)
        {
            // Writes the requested type into the body and sends it as command 8/51.
            MemoryStream stream = new MemoryStream();
            Proto.Module_8.write_8_51(stream,type);
            AppNet.gameNet.send(stream, 8, 51);
        }

        /// <summary>
        /// 购买经验次数
        /// </summary>
        public void BuyExpCount()
        {
            // The request has an empty body; the server's answer arrives in Fun_8_58.
            AppNet.gameNet.send(new MemoryStream(), 8, 58);
        }
    }
}
