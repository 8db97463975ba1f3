/*
 * Holds client state for marks: the unembedded mark list, free summon time, price, quality,
 * recycle spirit and soul value. MarkControl's reply handlers call its update methods. Each method
 * changes state, then raises numeric codes through DataUpdate: 13 after list changes, 14 for a
 * summon result, 18 for the soul value, 1 after full refreshes and summons, and 19
 * (UPDATE_AUTO_STOP) when auto summoning is to end. It also reads static tables for upgrade soul
 * costs, hole open levels and coloured names.
 */
using System.Collections.Generic;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    class MarkMode : BaseMode<MarkMode>
    {
        public readonly int UPDATE_CODE_13 = 13;
        public readonly int UPDATE_CODE_18 = 18;
        public readonly int UPDATE_CODE_14 = 14;
        public readonly int UPDATE_CODE_READ = 1;
        public readonly int UPDATE_AUTO_STOP = 19;

        public uint RecycleSpirit = 0;//镶嵌脱落的印记可以获得的灵魂值
        public ushort remainTime = 0;//召唤印记剩余可免费时间  （单位秒）
        public byte quality = 0;//品质
        public List<PEquipMark> unEmbedMarks = new List<PEquipMark>();//未镶嵌印记
        /// <summary>
        /// Starts at 1, so isMarkFree stays false until a server reply sets the price.
        /// </summary>
        public ushort price = 1;

        public MarkMode()
        {
        }

        public override bool ShowTips
        {
           get
           {
                // Tips show exactly when a summon is free: price 0 and function 90 open.
                return isMarkFree;
           }
        }

        /// <summary>
        /// 获取印记石总数
        /// </summary>
        public uint getMarkStoneNum()
        {
            return (uint)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064);
        }

        /// <summary>
        /// 获取印记石对应的经验值
        /// </summary>
        public uint getMarkStoneExp()
        {
            // Parses the value field of item 100064's row, so a non-numeric value makes uint.Parse
            // throw.
            return uint.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(100064).value);
        }

        /// <summary>
        /// 免费的吗
        /// </summary>
        public bool isMarkFree { get { return this.price == 0 && OpenLevelLimitManager.CheckOpenState(90, false); } }
        /// <summary>
        /// 兽魂值
        /// </summary>
        public uint wakan { get;private set; }

        public void setWakanValue(uint value)
        {
            this.wakan = value;
            DataUpdate(UPDATE_CODE_18);
        }

        public void updateMarksInfo(SmeltMarksMsg_14_13 msg)
        {
            this.unEmbedMarks = msg.marks;
            this.remainTime = msg.remainTime;
            this.price = msg.price;
            DataUpdate(UPDATE_CODE_13);
            // Codes 13 and then 1 are raised only after all three fields are set, so listeners see
            // a consistent state.
            DataUpdate(UPDATE_CODE_READ);
        }

        /// <summary>
        /// 召唤印记成功
        /// </summary>
        public void summomMarkSucced(uint id, ushort markId, ushort remainTime, ushort price, byte quality, uint spirit, bool isStop)
        {
            this.remainTime = remainTime;
            this.price = price;
            this.quality = quality;
            this.RecycleSpirit = spirit;
            // Drops any unembedded mark with the same id first, so a repeated id is not listed
            // twice.
            removeUnEmbedMarks(id);
            // Code 14 fires before the list changes, so its listeners still see the old list.
            DataUpdate(UPDATE_CODE_14);
            // A nonzero markId adds a mark with equipId = id and raises the auto-stop code. With
            // markId 0, the stop code fires only when isStop is set. For example, markId 0 with
            // isStop false raises 14, 13 and 1, but not 19.
            if (markId != 0)
            {
                PEquipMark mark = new PEquipMark();
                mark.equipId = id;
                mark.markId = markId;
                unEmbedMarks.Add(mark);
                summomAutoStop();
            }
            else if(isStop)
            {
                summomAutoStop();
            }
            DataUpdate(UPDATE_CODE_13);
            DataUpdate(UPDATE_CODE_READ);
        }

        public void summomAutoStop()
        {
            DataUpdate(UPDATE_AUTO_STOP);
        }

        /// <summary>
        /// 印记回收成功
        /// </summary>
        public void recycleMarkSucced(uint equipId)
        {
            this.removeUnEmbedMarks(equipId);
            DataUpdate(UPDATE_CODE_13);
        }

        /// <summary>
        /// 印记镶嵌成功
        /// </summary>
        public void embedSucced(SmeltInlayMarkMsg_14_16 msg)
        {
            this.removeUnEmbedMarks(msg.id);
            DataUpdate(UPDATE_CODE_13);
        }

        public void markUpSucced()
        {
            DataUpdate(UPDATE_CODE_13);
        }

        public void removeUnEmbedMarks(uint equipId)
        {
            // Removes only the first match, then stops. An id with no match leaves the list
            // unchanged.
            for (int i = 0; i < unEmbedMarks.Count; i++)
            {
                if (unEmbedMarks[i].equipId == equipId)
                {
                    unEmbedMarks.RemoveAt(i);
                    break;
                }
            }
        }

        public PEquipMark getUnEmbedMarksById(uint equipId)
        {
            // Returns the first mark with that id, or null if none matches.
            foreach (PEquipMark mark in unEmbedMarks)
            {
                if (equipId == mark.equipId)
                {
                    return mark;
                }
            }
            return null;
        }

        /// <summary>
        /// 封印印记需要兽魂值
        /// </summary>
        public int getMarkUpNeedWakan(PMarks pMark)
        {
            SysMarkVo sysMarkVo = BaseDataMgr.instance.GetDataById<SysMarkVo>(pMark.markId);
            SysMarkGrowUpVo sysGrow = BaseDataMgr.instance.GetDataById<SysMarkGrowUpVo>(pMark.lvl);
            // Quality 1 to 4 picks the matching column of the growth row for the mark's level. Any
            // other quality falls back to quality_4.
            switch(sysMarkVo.quality)
            {
                case 1: return (int)sysGrow.quality_1;
                case 2: return (int)sysGrow.quality_2;
                case 3: return (int)sysGrow.quality_3;
                case 4: return (int)sysGrow.quality_4;
                default: return (int)sysGrow.quality_4;
            }
        }

        /// <summary>
        /// 获取镶嵌孔开启等级
        /// </summary>
        public int getMarkOpenLv(byte holeIndex)
        {
            // Holes 1 to 6 map to guide ids 91 to 96 (hole 3 gives 93). The switch overrides holes
            // 7, 8 and 9 with 268, 269 and 270.
            uint guideFunctionId = (uint) (91 + (holeIndex - 1));
            switch(holeIndex)
            {
                case 7: guideFunctionId = 268; break;
                case 8: guideFunctionId = 269; break;
                case 9: guideFunctionId = 270; break;
            }

            return BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(guideFunctionId).lvl;
        }

        /// <summary>
        /// 印记母版根据品质返回带颜色名字
        /// </summary>
        public string getMarkNameWithColor(SysMarkVo sysMark)
        {
            // Quality is shifted up by one before the colour lookup, so a quality-1 mark is
            // coloured as equip colour 2.
            return ColorUtils.GetEquipColor(sysMark.quality+1, sysMark.name);
        }
    }
}
