/*
 * Holds the PTiangong slot list and derives totals from it. updateAllFightPoint first recounts
 * active suits from BaseDataMgr's suit table; a suit is active when every trump in its group is
 * found in some slot. It then sums slot and suit fight points into tiangongFightPoint. The total's
 * setter raises an event only on change, the suit count's setter on every recount. tiangongAddExp
 * levels the item held in TianGongView's dictionary locally.
 */
using System;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Trump;
using com.game.utils;
using com.game.module.test;

namespace com.game.module.tiangong
{
    public class TianGongMode : BaseMode<TianGongMode>
    {
        public const int GET_TIANGONG_LIST = 5201;
        public const int TIANGONG_LEVEL_UP = 5202;
        public const int TIANGONG_VO_UPDATE = 5203;
        public const int TIANGONG_ALL_FIGHT_POINT_UPDATE = 5204;
        public const int TIANGONG_FIGHT_POINT_UPDATE = 5205;
        public const int TIANGONG_SUIT_ACTIVE_NUM_UPDATE = 5206;

        public TianGongItemVO selectTianGongVO;

        public List<PTiangong> tiangongList = new List<PTiangong>();
        public const int LEVEL_MAX = 100;

        public static List<TRUMP_GROUP_TYPE> ConflictGrounTypeList = new List<TRUMP_GROUP_TYPE>{ TRUMP_GROUP_TYPE.NORMAL, TRUMP_GROUP_TYPE.FENG_YUN_BANG, TRUMP_GROUP_TYPE.ZiFuAttack, TRUMP_GROUP_TYPE.ZiFuDefense };
        public static UInt32[] tiangongdan = new UInt32[] { 110100, 110101, 110102, 110103 };

        //天工坊背包是否有当前法宝
        public Boolean checkHaveTrump(UInt32 trumpId)
        {
            // Each slot's trumpId is resolved through TrumpMode and the resulting vo.trumpId is
            // compared with the argument; null lookups are skipped and an empty list gives false.
            foreach (PTiangong item in tiangongList)
            {
                TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(item.trumpId);
                if (vo != null && vo.trumpId == trumpId)
                {
                    return true;
                }
            }
            return false;
        }

        //天工坊背包是否有当前法宝
        public TrumpVo GetHaveTrump(UInt32 trumpId)
        {
            foreach (PTiangong item in tiangongList)
            {
                TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(item.trumpId);
                if (vo != null && vo.trumpId == trumpId)
                {
                    return vo;
                }
            }
            return null;
        }


        //天工坊增加炼化经验
        public void tiangongAddExp(Byte id, UInt32 addExp)
        {
            TianGongItemVO vo = Singleton<TianGongView>.Instance.tiangongItemDic[id].itemVO;
            // Levels up while a next level exists and the exp reaches the current threshold.
            // Example: threshold 100, exp 80, addExp 50: 100 <= 130, so 20 is spent, addExp
            // becomes 30, exp resets to 0 and lvl rises. If the next threshold is 150, 150 <= 30
            // fails and exp ends at 30.
            while (vo.nextGrowUpVO != null && vo.growUpVO.exp <= (vo.pvo.exp + addExp))
            {
                //满级
                if (vo.pvo.lvl == MeVo.instance.Level)
                {
                    // At the player's level exp is parked one below the threshold and addExp
                    // cleared, so the loop test fails next pass and the final add adds nothing.
                    vo.pvo.exp = (uint)(vo.growUpVO.exp - 1);
                    addExp = 0;
                }
                else
                {
                    var cutExp = vo.growUpVO.exp - vo.pvo.exp;
                    addExp -= (uint)cutExp;
                    vo.pvo.exp = 0;
                    vo.pvo.lvl++;
                    // The next pass reads growUpVO and nextGrowUpVO again, so it compares against
                    // whatever update() leaves there.
                    vo.update();
                }
            }
            vo.pvo.exp += addExp;
        }

        public uint tiangongFightPoint
        {
            get { return _tiangongFightPoint; }
            set { 
                // An equal value raises no TIANGONG_ALL_FIGHT_POINT_UPDATE.
                if(value != _tiangongFightPoint){
                    _tiangongFightPoint = value;
                    DataUpdateWithParam(TIANGONG_ALL_FIGHT_POINT_UPDATE, _tiangongFightPoint);
                }
            }
        }
        private uint _tiangongFightPoint;
        private uint suitFightPoint ;
        public PTiangong getPTiangongVO(int id)
        {
            foreach (PTiangong vo in tiangongList)
            {
                if (vo.id == id)
                {
                    return vo;
                }
            }
            return null;
        }

        public uint getAllFightPoint()
        {
            uint fightPoint = 0;
            foreach (PTiangong vo in tiangongList)
            {
                fightPoint += vo.fightPoint;
            }
            // suitFightPoint is current only after updateSuitActiveNum, which updateAllFightPoint
            // runs first. Example: slots worth 300 and 200 plus an active suit worth 50 give 550.
            fightPoint += suitFightPoint;

            return fightPoint;
        }

        public uint suitActiveNum
        {
            get { return _suitActiveNum; }
            set
            {
                _suitActiveNum = value;
                DataUpdateWithParam(TIANGONG_SUIT_ACTIVE_NUM_UPDATE, _suitActiveNum);
            }
        }
        private uint _suitActiveNum;
        public void updateSuitActiveNum()
        {
            suitFightPoint = 0;
            _suitActiveNum = 0;
            List<SysTianGongSuitVo> vos = BaseDataMgr.instance.GetTianGongSuitList();
            foreach (SysTianGongSuitVo vo in vos)
            {
                int[] groups = StringUtils.GetStringToInt(vo.group);
                // Starts true and is ANDed with each member, so a suit whose group parses to no
                // ids counts as active.
                Boolean isActive = true;
                foreach (int trumpId in groups)
                {
                    isActive &= checkHaveTrump((uint)trumpId);
                }
                if (isActive)
                {
                    suitFightPoint += (uint)vo.fight_point;
                    _suitActiveNum++;
                }
            }
            // The backing field already holds the count; assigning through the property triggers
            // the setter, which raises TIANGONG_SUIT_ACTIVE_NUM_UPDATE even when the count is
            // unchanged.
            suitActiveNum = _suitActiveNum;
        }

        public void updateAllFightPoint()
        {
            updateSuitActiveNum();
            tiangongFightPoint = getAllFightPoint();
        }
    }
}
