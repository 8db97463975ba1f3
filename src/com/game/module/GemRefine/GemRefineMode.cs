/*
 * Holds the gem refine mini-game state sent by the server and sends the game's requests. Each
 * Update method stores a message and raises a DataUpdate code that listening views switch on,
 * matching the UPGEM constants. Each Send method writes a module 107 request with its sub-id, 1 to
 * 6, and sends it. SendStart resets the game-over flag and records the current gem info in
 * m_GemInfoCopy. SendMove records the gem list held when the move is sent. Reward lookups read the
 * SysGemRewardVo table, and GetGemID turns a gem level into a goods id.
 */
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.GemRefine;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.GemRefine
{
    public class GemRefineMode : BaseMode<GemRefineMode>
    {
        #region 变量

        /// <summary>
        /// Latest rank message; it is null until the first 107/1 response arrives, which
        /// GemRefineView checks before drawing.
        /// </summary>
        public GemProduceRankInfoMsg_107_1 m_GemRank;
        public GemProduceGemInfoMsg_107_2 m_GemInfo;
        /// <summary>
        /// Holds whatever m_GemInfo held when SendStart was last called.
        /// </summary>
        public GemProduceGemInfoMsg_107_2 m_GemInfoCopy;
        public List<byte> TemGemList = null;
        /// <summary>
        /// 灵石排行信息
        /// </summary>
        public const int UPGEM_RANK = 1;

        /// <summary>
        /// 灵石游戏信息
        /// </summary>
        public const int UPGEM_INFO = 2;

        /// <summary>
        /// 游戏结束
        /// </summary>
        public const int UPGEM_GAME_OVER = 3;

        /// <summary>
        /// 领取奖励
        /// </summary>
        public const int UPGEM_GET_REWART = 4;

        /// <summary>
        /// 开局
        /// </summary>
        public const int UPGEM_START = 5;

        /// <summary>
        /// Set by UpdateGameOver and cleared by SendStart.
        /// </summary>
        public bool b_IsGameOver;
        #endregion

        public enum REWARDTYPE
        {
            SCORE = 1,//积分
            GEM = 2,//灵石
            RANK = 3,//排名
        }

        public GemRefineMode()
        {
        }

        #region 数据接收


        // 灵石数量排行信息
        public void UpdateGemRank(GemProduceRankInfoMsg_107_1 msg)
        {
            m_GemRank = msg;
            // Code 1 equals UPGEM_RANK, the only code GemRefineView reacts to.
            DataUpdate(1);
        }

        // 灵石融合信息
        public void UpdateGemInfo(GemProduceGemInfoMsg_107_2 msg)
        {
            m_GemInfo = msg;
            // Code 2 equals UPGEM_INFO.
            DataUpdate(2);
        }

        public void UpdateStart()
        {
            DataUpdate(5);
        }


        public void UpdateGameOver(bool isOver)
        {
            // The flag is always stored, but only a true value raises code 3 (UPGEM_GAME_OVER).
            b_IsGameOver = isOver;
            if (b_IsGameOver)
            {
                DataUpdate(3);
            }
        }

        public void UpdateGetReward(GemProduceGetRewardMsg_107_6 msg)
        {
            // Delivered through the parameterised event, with the reward message as its parameter.
            DataUpdateWithParam(3, msg);
        }

        #endregion

        #region 数据发送

        // 获取灵石排行信息
        public void SendGameRankInfo()
        {
            System.IO.MemoryStream steam = new System.IO.MemoryStream();
            Module_107.write_107_1(steam);
            AppNet.gameNet.send(steam, 107, 1);
        }

        // 获取灵石信息
        public void SendGameInfo()
        {

            System.IO.MemoryStream steam = new System.IO.MemoryStream();
            Module_107.write_107_2(steam);
            AppNet.gameNet.send(steam, 107, 2);
        }

        // 开局
        public void SendStart()
        {
            // A new round starts as not over before the request goes out.
            b_IsGameOver = false;
            m_GemInfoCopy = m_GemInfo;
            System.IO.MemoryStream steam = new System.IO.MemoryStream();
            Module_107.write_107_3(steam);
            AppNet.gameNet.send(steam, 107, 3);
        }

        // 撤销
        public void SendBackout()
        {
            System.IO.MemoryStream steam = new System.IO.MemoryStream();
            Module_107.write_107_4(steam);
            AppNet.gameNet.send(steam, 107, 4);
        }

        // 移动
        public void SendMove(byte dir)
        {
            System.IO.MemoryStream steam = new System.IO.MemoryStream();
            Module_107.write_107_5(steam, dir);
            AppNet.gameNet.send(steam, 107, 5);
            // Needs m_GemInfo to have been received; if it is null, this line throws after the
            // request has already been sent.
            TemGemList = m_GemInfo.gemList;
        }

        // 领取奖励
        public void SendGetReward(byte t, byte index)
        {
            System.IO.MemoryStream steam = new System.IO.MemoryStream();
            Module_107.write_107_6(steam, t, index);
            AppNet.gameNet.send(steam, 107, 6);
        }

        #endregion

        #region 游戏奖励配置

        public List<SysGemRewardVo> GemRewardByType(REWARDTYPE t)
        {
            List<SysGemRewardVo> rewardList = new List<SysGemRewardVo>();
            // Whole reward table; the "as" cast yields null when the table is not a List, and the
            // foreach would then throw.
            List<SysGemRewardVo> allRewards = BaseDataMgr.instance.GetDataListByType<SysGemRewardVo>() as List<SysGemRewardVo>;
            foreach (SysGemRewardVo vo in allRewards)
            {
                if (vo.type == (uint)t)
                {
                    rewardList.Add(vo);
                }
                

            }
            rewardList.Sort((SysGemRewardVo o1, SysGemRewardVo o2) =>
            {
                // Sorts ascending by value. The uint difference wraps but casts back to the right
                // sign: values 5 and 20 give 4294967281, which becomes -15 as int, so 5 comes
                // first.
                return (int)(o1.value - o2.value);
            });
            return rewardList;

        }

        public SysGemRewardVo GemRewardByIndex(byte t, uint Index)
        {
            List<SysGemRewardVo> tempList = BaseDataMgr.instance.GetDataListByType<SysGemRewardVo>() as List<SysGemRewardVo>;
            foreach (SysGemRewardVo vo in tempList)
            {
                // Returns the first row matching both type and value, or null when none matches.
                if (vo.type == t && vo.value == Index)
                {
                    return vo;
                }
            }
            return null;

        }
        #endregion

        #region 灵石数据


        public uint GetGemID(uint lvl)
        {
            // Level 0 maps to goods id 1; any other level n maps to 300000 + n, e.g. level 3 gives
            // 300003.
            if (lvl == 0)
            {
                return 1;
            }
            else
            {

                return lvl + 300000;
            }
        }

        #endregion

    }
}
