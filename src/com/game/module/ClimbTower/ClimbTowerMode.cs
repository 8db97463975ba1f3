/*
 * Holds the player's tower progress as last reported by the server and sends the tower requests.
 * UpdateTowerStatus copies a DungeonTowerInfoMsg_8_20 into properties. After the first message, a
 * change of last cleared map stores that map's rewards in the *_Add fields for the main view to
 * announce. Setting ResetTimes or CurSpiritSoul raises DataUpdate with the matching code. Each
 * request method writes a module-8 message into a new stream and sends it with the same module and
 * command numbers.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.utils;
using System.IO;
using com.game.manager;
using com.game;
using Proto;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerMode : BaseMode<ClimbTowerMode>
    {
        public uint MaxId { get; private set; } // # 通关过的最大id
        public uint LastMapId { get; set; }     // # 最后通关的map_id
        public readonly int UPDATE_RESET_TIMES = 1;
        public readonly int UPDATE_SPIRIT_SOUL = 2;
        /// <summary>
        /// Stops the first status message, which only loads existing progress, from producing
        /// reward gains.
        /// </summary>
        private bool isFirst = true;
        // 是否需要更新最后通关地图
        public bool isUpdate { get; set; }

        /// <summary>
        /// The next map to challenge. With nothing cleared it is the first table entry; otherwise
        /// it is the cleared map's next, or LastMapId + 1 when next is 0. Example: LastMapId 105
        /// with next 0 gives 106. A nonzero LastMapId needs a tower record.
        /// </summary>
        public uint MapId
        {
            get
            {
                if (LastMapId == 0)
                {
                    return (uint)BaseDataMgr.instance.GetTowerList()[0].id;
                }
                uint nxtId = (uint)BaseDataMgr.instance.GetTower(LastMapId).next;
                if (nxtId == 0)
                {
                    nxtId = LastMapId + 1;
                }
                return nxtId;
            }
        }
        public uint SpiritPoint { get; set; }
        public uint SpiritSoul { get; set; }
        public int SpiritPoint_Add { get; set; }
        public int SpiritSoul_Add { get; set; }

        private uint _curSpiritSoul;
        public uint CurSpiritSoul
        {
            get
            {
                return _curSpiritSoul;
            }
            set
            {
                _curSpiritSoul = value;
                this.DataUpdate(this.UPDATE_SPIRIT_SOUL);
            }
        }
        public uint SpiritPointCanUse { get; set; }
        public uint SpiritSoulCanUse { get; set; }
        // 最后一张地图所在的层情况
        public ushort CurStage { get; set; }
        public ushort Price { get; set; }
        // 是否开启当前层的宝箱
        public bool IsBoxOpen { get; set; }
        // 可重置次数
        private byte resetTimes = 0;
        public void UpdateTowerStatus(DungeonTowerInfoMsg_8_20 msg)
        {
            if (!isFirst)
            {
                // Gains are recorded only when the last cleared map actually changed.
                if (LastMapId != msg.mapid)
                {
                    SysThroughVo vo = BaseDataMgr.instance.GetTower(msg.mapid);
                    if (vo != null)
                    {
                        SpiritPoint_Add = vo.spirit_point;
                        SpiritSoul_Add = vo.soul_point;
                    }
                }
            }
            // # 最后通关的map_id
            LastMapId = msg.mapid;
            // # 通关过的最大地图id
            MaxId = msg.maxid;
            // 当前累加的单修
            SpiritPointCanUse = msg.spiritPoint;
            // 累加的双修
            SpiritSoulCanUse = msg.spiritSoul;
            // # 血量
            Hp = msg.hp;
            // # 资元兑换黄钻价格
            Price = msg.price;
            // # 第几层
            CurStage = msg.floor;
            // # 是否开启当前层宝箱
            IsBoxOpen = msg.isBoxOpen == 1;
            isFirst = false;
            // Assigned last so the reset-times listeners see every other field already updated.
            ResetTimes = msg.resetTime;
        }

        public ulong Hp { get; set; }

        public byte ResetTimes
        {
            get { return resetTimes; }
            set
            {
                resetTimes = value;
                this.DataUpdate(this.UPDATE_RESET_TIMES);
            }
        }

        public int Layer { get; set; }

        /// <summary>
        /// Localized numerals for layers 1 to 9, built when the instance is constructed and indexed
        /// by layer − 1 in GetFullName.
        /// </summary>
        private string[] layerChar = new string[] { LanguageManager.GetWord("ClimbTowerMode_300"), 
            LanguageManager.GetWord("ClimbTowerMode_400"), LanguageManager.GetWord("ClimbTowerMode_500"), 
            LanguageManager.GetWord("ClimbTowerMode_600"), LanguageManager.GetWord("ClimbTowerMode_700"), 
            LanguageManager.GetWord("ClimbTowerMode_800"), LanguageManager.GetWord("ClimbTowerMode_900"), 
            LanguageManager.GetWord("ClimbTowerMode_1000"),LanguageManager.GetWord("ClimbTowerMode_1100") };

        public bool IsTowerMapId(uint mapId)
        {
            // Matches on map_id, the scene map of a record, not on the record id.
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            foreach (var tv in towerList)
            {
                if (tv.map_id == mapId)
                {
                    return true;
                }
            }
            return false;
        }

        public void GetTowerInfo()
        {
            // The waiting view is opened before the request is sent.
            Com.Game.Module.Waiting.WaitingView.Instance.OpenView();
            MemoryStream tream = new MemoryStream();
            Module_8.write_8_20(tream);
            AppNet.gameNet.send(tream, 8, 20);
        }

        public void ReceiveTowerReward()
        {
            MemoryStream tream = new MemoryStream();
            Module_8.write_8_21(tream);
            AppNet.gameNet.send(tream, 8, 21);
        }

        public void ResetTower()
        {
            // Cleared before the request so the next refresh takes the normal branch for the
            // current map.
            isUpdate = false;
            MemoryStream tream = new MemoryStream();
            Module_8.write_8_22(tream);
            AppNet.gameNet.send(tream, 8, 22);
        }

        public void Mopup()
        {
            isUpdate = false;
            MemoryStream tream = new MemoryStream();
            Module_8.write_8_27(tream);
            AppNet.gameNet.send(tream, 8, 27);
        }

        public void RequestSpiritSoul()
        {
            MemoryStream tream = new MemoryStream();
            Module_8.write_8_23(tream);
            AppNet.gameNet.send(tream, 8, 23);
        }

        /// <summary>
        /// Starting at MapId, follows next links and returns the first record with a goods row
        /// whose first value is 120000. It returns null when the chain ends without one.
        /// </summary>
        public SysThroughVo GetNextHaveJJD()
        {
            SysThroughVo resultVo = BaseDataMgr.instance.GetTower(MapId);
            while (resultVo != null)
            {
                int[][] goodsd = StringUtils.GetArrayStringToInt2(resultVo.goods); // 关卡奖励
                foreach (int[] row in goodsd)
                {
                    if (row[0] == 120000)
                    {
                        return resultVo;
                    }
                }
                resultVo = BaseDataMgr.instance.GetTower((uint)resultVo.next);
            }
            return resultVo;
        }

        public string GetFullName(SysThroughVo vo)
        {
            if (vo == null)
            {
                return string.Empty;
            }
            // Concatenates the record name, a localized word, the layer numeral and another
            // localized word. The layer must be 1 to 9 to index layerChar.
            string result = vo.name + LanguageManager.GetWord("ClimbTowerMode_100") +
                layerChar[vo.layer - 1] + LanguageManager.GetWord("ClimbTowerMode_200");
            return result;
        }
    }
}
