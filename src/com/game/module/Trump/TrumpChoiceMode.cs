using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Finds the pets that formations name by id: the player's own, else one of the other pets a
    /// formation carries (its theirTrumpDic, such as hired ones); and the pet suits a set of pets
    /// completes.
    /// </summary>
    public class TrumpChoiceMode : BaseMode<TrumpChoiceMode>
    {
        public TrumpVo getTrumpVoById(uint id, TRUMP_GROUP_TYPE type = TRUMP_GROUP_TYPE.NORMAL)
        {
            TrumpVo vo = Singleton<TrumpMode>.Instance.GetTrumpById(id);
            if (vo != null)
            {
                return vo;
            }
            PTrump trump = Singleton<LingBaoGroupMode>.Instance.getTheirTrump(type, id);
            if (trump == null)
            {
                trump = getPTrupFromRentList(id);
            }
            return trump == null ? null : TrumpLogic.CreateTrumpVo(trump);
        }

        /// <summary>A pet that is not the player's own, from whichever formation carries it; null if none does.</summary>
        public PTrump getPTrupFromRentList(uint id)
        {
            foreach (LingBaoGroupVO vo in Singleton<LingBaoGroupMode>.Instance.groupDic.Values)
            {
                if (vo != null && vo.theirTrumpDic != null && vo.theirTrumpDic.ContainsKey(id))
                {
                    return vo.theirTrumpDic[id];
                }
            }
            return null;
        }

        public bool checkGrounpListHaveTrump(TRUMP_GROUP_TYPE type, uint id)
        {
            LingBaoGroupVO vo;
            return Singleton<LingBaoGroupMode>.Instance.groupDic.TryGetValue(type, out vo) && vo != null && vo.CheckContainPetById(id);
        }

        /// <summary>
        /// The suits all of whose pets (the config ids in its contents) are among ids; ids are pet
        /// config ids when isTrumpId, else pets' own ids, looked up in the formation of type.
        /// </summary>
        public List<SysTrumpSuit> getActiveSuits(List<uint> ids, bool isTrumpId, TRUMP_GROUP_TYPE type)
        {
            List<uint> trumpIds = new List<uint>();
            foreach (uint id in ids)
            {
                TrumpVo vo = isTrumpId ? null : getTrumpVoById(id, type);
                if (isTrumpId || vo != null)
                {
                    trumpIds.Add(isTrumpId ? id : vo.trumpId);
                }
            }
            List<SysTrumpSuit> suits = new List<SysTrumpSuit>();
            foreach (object row in BaseDataMgr.instance.GetDicByType<SysTrumpSuit>().Values)
            {
                SysTrumpSuit suit = (SysTrumpSuit)row;
                string[] need = (suit.contents ?? string.Empty).Split(new[] { '[', ']', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                bool active = need.Length > 0;
                foreach (string s in need)
                {
                    active &= trumpIds.Contains(uint.Parse(s));
                }
                if (active)
                {
                    suits.Add(suit);
                }
            }
            return suits;
        }
    }
}
