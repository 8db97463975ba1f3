/*
 * Holds client-side mark state: the remaining free count, the price and the current wakan. It
 * applies successful server results to the `TrumpVo` found through `TrumpMode`. Every change ends
 * in `DataUpdate` with one of the public codes, which `TrumpMarkView` listens for to redraw. It
 * also reads configuration tables to compute upgrade costs, hole unlock levels, bag stone totals
 * and coloured mark names for the view.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using Proto;
using com.game.consts;
using com.game.utils;
using Com.Game.Module.Role;

namespace Com.Game.Module.Trump
{
    class TrumpMarkMode : BaseMode<TrumpMarkMode>
    {
        /// <summary>
        /// Event codes passed to `DataUpdate`; `TrumpMarkView` reacts to `UPDATE_ALL` and
        /// `UPDATE_WAKAN`, while `UPDATE_RED` is raised without a handler in that view.
        /// </summary>
        public readonly int UPDATE_ALL = 13;
        public readonly int UPDATE_WAKAN = 18;
        public readonly int UPDATE_RED = 1;

        public ushort remainTime;//剩余免费次数
        public ushort price;//免费冷却后的价格


        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }
            set
            {
                base.ShowTips = value;
            }
        }

        public uint getTrumpStoneNum()
        {
            return (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100065u);
        }
        public uint getTrumpStoneExp()
        {
            // `uint.Parse` on the item's `value` field throws if that field is not a plain
            // non-negative integer.
            return uint.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(100065u).value);
        }

        public bool isMarkFree
        {
            get
            {
                // Free only when the server price is 0 and the open check for id 100 passes; a
                // zero price alone is not enough.
                return price == 0 && OpenLevelLimitManager.CheckOpenState(100, false);
            }
        }

        

        public uint wakan { get; private set; }

        public void setWakanValue(uint value)
        {
            wakan = value;
            DataUpdate(UPDATE_WAKAN);
        }

        public void updateMarksInfo(TrumpMarksInfoMsg_38_27 msg)
        {
            this.remainTime = msg.remainTime;
            this.price = msg.price;
            // Both `ALL` and `RED` are raised, so a listener that handles only one code still
            // refreshes.
            DataUpdate(UPDATE_ALL);
            DataUpdate(UPDATE_RED);
        }

        public void summomMarkSucced(uint id, ushort markId)
        {
            TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(id);
            // Records the summoned mark on the trump; `GetTrumpById` must find the id, or the next
            // line dereferences null.
            trump.setUnEmbedMarks(markId);
            DataUpdate(UPDATE_ALL);
            DataUpdate(UPDATE_RED);
        }
        public void recycleMarkSucced(TrumpRecycleMarkMsg_38_29 msg)
        {
            TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(msg.id);
            // Zero is the "no summoned mark" value, the same value the view tests `callMark`
            // against to choose between the summon and recycle panels.
            trump.setUnEmbedMarks(0);
            DataUpdate(UPDATE_ALL);
        }

        public void embedSucced(TrumpInlayMarkMsg_38_30 msg)
        {
            TrumpVo trump = Singleton<TrumpMode>.Instance.GetTrumpById(msg.id);
            // Embedding consumes the summoned mark, so it is cleared just as after a recycle.
            trump.setUnEmbedMarks(0);

            DataUpdate(UPDATE_ALL);
        }

        public void markUpSucced()
        {
            DataUpdate(UPDATE_ALL);
        }

        public int getMarkUpNeedWakan(PTrumpMark pMark)
        {
            SysTrumpMarkVo data = BaseDataMgr.instance.GetDataById<SysTrumpMarkVo>(pMark.markId);
            // The cost row is looked up by the mark's current level and the column by its quality.
            // For example, a quality-2 mark at level 5 reads `quality_2` of growth row 5.
            SysTrumpMarkGrowUpVo vo = BaseDataMgr.instance.GetDataById<SysTrumpMarkGrowUpVo>(pMark.lvl);

            switch (data.quality)
            {
                case 1:
                    return vo.quality_1;
                case 2:
                    return vo.quality_2;
                case 3:
                    return vo.quality_3;
                case 4:
                    return vo.quality_4;
            }
            // Quality values outside 1–4 fall back to the `quality_4` column instead of failing.
            return vo.quality_4;
        }

        public int getMarkOpenLv(byte holeIndex)
        {
            // Hole indexes are 1-based and map onto consecutive guide-limit rows: hole 1 reads row
            // 101 and hole 6 reads row 106.
            SysGuideLimitVo limitData = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(101u + holeIndex - 1u);
            return limitData.lvl;
        }

        public string getMarkNameWithColor(SysTrumpMarkVo sysMark)
        {
            // The colour helper is passed `quality + 1`, so a quality-2 mark is coloured as
            // equipment colour 3.
            return ColorUtils.GetEquipColor(sysMark.quality + 1, sysMark.name);
        }
    }
}
