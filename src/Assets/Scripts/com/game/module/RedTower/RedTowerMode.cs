/*
 * Holds the tower's client state and its outgoing requests. RedTowerControl writes time, score and
 * TowerState from server messages and raises events with the UPDATE_* codes, which the fight view
 * compares against. The request methods each build a fresh stream, write the module 88 payload and
 * send it with the matching sub-command. requesGetReward's num is 1 for the plain reward and 2 for
 * the doubled one.
 */
using System.IO;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.net.interfaces;
using com.game.Public.Confirm;

namespace Assets.Scripts.com.game.module.RedTower
{
    public class RedTowerMode : BaseMode<RedTowerMode>
    {
        #region 属性
        public uint time;
        public uint score;
        #endregion
        public const uint towerMapId = 98001;

        /// <summary>
        /// These are readonly instance fields, so listeners compare against the singleton's values.
        /// </summary>
        public readonly byte UPDATE_INFO = 1;
        public readonly byte UPDATE_MAPPlayerCount = 2;
        public readonly byte UPDATE_TASK = 3;
        public readonly byte UPDATE_score = 4;
        public byte TowerState = 2;

        #region 通用方法
        /// <summary>
        /// Adds up the cost of doubling the two reward amounts, each divided by the first diam
        /// value of its price row and rounded separately. For example, exp 1000 over 300 gives
        /// 3.33, which rounds to 3, and gold 500 over 200 gives 2.5, which System.Math.Round sends
        /// to the even 2, for a total of 5.
        /// </summary>
        public int GetDoubleRewardPirce(uint exp, uint gold)
        {
            // Both amounts being zero means no doubling, and also avoids loading the config.
            if (exp == 0 && gold == 0)
            {
                return 0;
            }
            SysPriceVo expVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4750);
            SysPriceVo silverVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4751);
            // The float division keeps the fraction so rounding can happen; integer division would
            // always truncate.
            int expPrice = (int)System.Math.Round((float)exp / expVo.diam[0]);
            int goldPrice = (int)System.Math.Round((float)gold / silverVo.diam[0]);
            return expPrice + goldPrice;
        }
        #endregion

        #region common request
        public void request88_1()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_88.write_88_1(stream);
            AppNet.gameNet.send(stream, 88, 1);
        }

        public void request88_2()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_88.write_88_2(stream);
            AppNet.gameNet.send(stream, 88, 2);
        }

        public void request88_3()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_88.write_88_3(stream);
            AppNet.gameNet.send(stream, 88, 3);
        }

        public void request88_4()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_88.write_88_4(stream);
            AppNet.gameNet.send(stream, 88, 4);
        }

        public void requesGetReward(byte num)
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_88.write_88_6(stream, num);
            AppNet.gameNet.send(stream, 88, 6);
        }
        #endregion
    }
}
