using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// The player's side of a dungeon (copy): asks the server to leave it, to spawn the next
    /// monster wave, for the result, and tells it of gold picked up; keeps the gold got;
    /// remembers the panel to open after leaving (opened once the map left to has loaded) and
    /// whether the hero is running to a copy's entrance.
    /// </summary>
    public class CopyMode : BaseMode<CopyMode>
    {
        /// <summary>The hero is running to a copy's entrance to open it; any stop of his move ends it.</summary>
        public bool IsRunOpenCopy;

        /// <summary>The panel to open once the player is out of the copy (PanelId 0: none).</summary>
        public AfterExitCopyOpenPanel AfterExitPanel;

        public readonly int UPDATE_GOLD = 1;

        /// <summary>The gold got in the copy (8_14).</summary>
        public uint Gold;

        public void SetAfterExitCopyOpenPanel(int panelId, object panelData = null)
        {
            AfterExitPanel.PanelId = panelId;
            AfterExitPanel.PanelData = panelData;
        }

        /// <summary>Opens the panel asked for on leaving the copy (a UIGuideConst id), once.</summary>
        public void OpenAfterExitPanel()
        {
            AfterExitCopyOpenPanel panel = AfterExitPanel;
            AfterExitPanel = new AfterExitCopyOpenPanel();
            Gold = 0;
            if (panel.PanelId != 0)
            {
                UIGuideConst.openByUIGuideID(panel.PanelId, panel.PanelData);
            }
        }

        public void AddGold(uint gold)
        {
            Gold += gold;
            DataUpdate(UPDATE_GOLD);
        }

        /// <summary>Asks to leave the copy (8_4, no fields).</summary>
        public void ApplyQuitCopy()
        {
            AppNet.gameNet.send(new MemoryStream(), 8, 4);
        }

        /// <summary>Asks the server to spawn the copy's next monster wave (8_44, no fields).</summary>
        public void StartCopyMonsterBorn()
        {
            AppNet.gameNet.send(new MemoryStream(), 8, 44);
        }

        /// <summary>Asks for the copy's result (8_5) with the given result code (0: the fight is over).</summary>
        public void RequestResult(byte result)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, result);
            AppNet.gameNet.send(stream, 8, 5);
        }

        /// <summary>Tells the server of gold picked up in the gold copy (8_14: monster id, gold).</summary>
        public void NotifyGetGoldItem(uint silver, uint monId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUInt(stream, monId);
            proto_util.writeUInt(stream, silver);
            AppNet.gameNet.send(stream, 8, 14);
        }

        public static bool isCopyMap(SysMapVo map)
        {
            return map != null && map.type == (int)eMapType.COPY;
        }

        /// <summary>
        /// The ids of at most max copies whose shown rewards hold goodsId, in id order; with
        /// subtype other than 0 only copies of that map subtype.
        /// </summary>
        public static int[] GetGoodsCopySource(uint goodsId, int max, int subtype)
        {
            List<int> ids = new List<int>();
            foreach (object row in BaseDataMgr.instance.GetDicByType<SysDungeonRewardVo>().Values)
            {
                SysDungeonRewardVo vo = (SysDungeonRewardVo)row;
                if (string.IsNullOrEmpty(vo.show) || ids.Contains(vo.map_id))
                {
                    continue;
                }
                bool has = false;
                foreach (string s in vo.show.Split(new[] { '[', ']', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    has |= s == goodsId.ToString();
                }
                SysMapVo map = BaseDataMgr.instance.GetMapVo((uint)vo.map_id);
                if (has && map != null && (subtype == 0 || map.subtype == subtype))
                {
                    ids.Add(vo.map_id);
                }
            }
            ids.Sort();
            if (ids.Count > max)
            {
                ids.RemoveRange(max, ids.Count - max);
            }
            return ids.ToArray();
        }
    }
}
