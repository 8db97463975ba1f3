using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.TopList
{
    /// <summary>Rank pages from reply 20_1 by rank type, and the open-server rank activities.</summary>
    public class RankMode : BaseMode<RankMode>
    {
        public const int UPDATE_RANK = 1;
        /// <summary>Code the top-right menu listens for to refresh the open-server button.</summary>

        /// <summary>Activities by type, the rows of SysListActivityVo.</summary>
        public Dictionary<uint, List<SysListActivityVo>> acitivitysDictionary = new Dictionary<uint, List<SysListActivityVo>>();

        public RankMode()
        {
            foreach (SysListActivityVo vo in com.game.manager.BaseDataMgr.instance.GetDataListByType<SysListActivityVo>())
            {
                if (!acitivitysDictionary.ContainsKey((uint)vo.type)) acitivitysDictionary[(uint)vo.type] = new List<SysListActivityVo>();
                acitivitysDictionary[(uint)vo.type].Add(vo);
            }
        }
        public Dictionary<ushort, RankInfoMsg_20_1> ranks = new Dictionary<ushort, RankInfoMsg_20_1>();

        /// <summary>True while an open-server rank activity runs (the button shows; hidden without one).</summary>
        public bool IsShow { get { return acitivitysDictionary.Count > 0; } }

        /// <summary>Seconds left of the activity of this rank type; no end time comes from the server, so 0.</summary>
        public float CountdownTime(byte type)
        {
            return 0f;
        }

        public void SetRank(ushort type, RankInfoMsg_20_1 msg)
        {
            RankInfoMsg_20_1 old;
            if (msg.page > 1 && ranks.TryGetValue(type, out old))
            {
                old.info.AddRange(msg.info);
                old.pos = msg.pos;
                old.page = msg.page;
                old.pageSum = msg.pageSum;
            }
            else
            {
                ranks[type] = msg;
            }
            DataUpdate(UPDATE_RANK);
        }
    }
}
