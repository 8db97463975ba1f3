using System.Collections.Generic;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// One formation of pets (a TRUMP_GROUP_TYPE): its groups of slots, the pets of the other side
    /// shown in it, and the pets' hp by id.
    /// </summary>
    public class LingBaoGroupVO
    {
        public TRUMP_GROUP_TYPE groupType;
        public List<List<LingBaoGroupItemVO>> group;
        public Dictionary<uint, PCustomDataType.PTrump> theirTrumpDic;
        public Dictionary<uint, uint> hpData;

        /// <summary>Every slot, group by group.</summary>
        public List<LingBaoGroupItemVO> GetLingBaoVOList()
        {
            List<LingBaoGroupItemVO> slots = new List<LingBaoGroupItemVO>();
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                slots.AddRange(g);
            }
            return slots;
        }

        public bool CheckContainPetById(uint id)
        {
            foreach (LingBaoGroupItemVO item in GetLingBaoVOList())
            {
                if (item.lingbaoID == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>At least one slot holds a pet.</summary>
        public bool CheckContainOnePet()
        {
            foreach (LingBaoGroupItemVO item in GetLingBaoVOList())
            {
                if (item.lingbaoID != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The pet sits in a slot, as its main pet or among its extra pets.</summary>
        public bool CheckTrumpByID(uint id)
        {
            foreach (LingBaoGroupItemVO item in GetLingBaoVOList())
            {
                if (item.lingbaoID == id || item.trumpIDList.Contains(id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Takes the pet out of every slot of the formation.</summary>
        public void RemoveTrumpID(uint id)
        {
            foreach (LingBaoGroupItemVO item in GetLingBaoVOList())
            {
                if (item.lingbaoID == id)
                {
                    item.lingbaoID = 0;
                }
                item.trumpIDList.Remove(id);
            }
        }

        /// <summary>A copy whose slots can be edited without touching this formation.</summary>
        public LingBaoGroupVO clone()
        {
            LingBaoGroupVO vo = new LingBaoGroupVO();
            vo.groupType = groupType;
            vo.group = new List<List<LingBaoGroupItemVO>>();
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                vo.group.Add(g.ConvertAll(item => item.clone()));
            }
            vo.theirTrumpDic = theirTrumpDic;
            vo.hpData = hpData;
            return vo;
        }
    }
}
