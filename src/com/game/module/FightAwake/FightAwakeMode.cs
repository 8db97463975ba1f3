/*
 * Holds the player's fight-spirit list and applies server updates to it, keyed by fsId. It
 * notifies views through DataUpdateWithParam with UPDATE_FIGHT_SPIRIT_LIST or UPDATE_SKILL. Skill
 * upgrades and work changes are also copied to MeVo.
 */
using System.Collections.Generic;
using com.game.vo;
using com.game.module.test;
using Proto;

namespace com.game.module.FightAwake
{
    class FightAwakeMode : BaseMode<FightAwakeMode>
    {
        public const byte UPDATE_FIGHT_SPIRIT_LIST = 1;
        public const byte UPDATE_SKILL = 2;

        public List<PCustomDataType.PFightSpirit> fightSpiritlist;

        public void UpdateFightSpiritList(List<PCustomDataType.PFightSpirit> spirits)
        {
            // The first call keeps the given list itself. Later calls replace entries by fsId, so
            // [A, B] merged with a new B gives [A, B'], with the new entry moved to the end.
            // Listeners receive only the incoming spirits.
            if(fightSpiritlist == null)
            {
                fightSpiritlist = spirits;
            }
            else
            {
                foreach(PCustomDataType.PFightSpirit fSpirit in spirits)
                {
                    fightSpiritlist.RemoveAll(fs => fs.fsId == fSpirit.fsId);
                    fightSpiritlist.Add(fSpirit);
                }
            }

            DataUpdateWithParam(UPDATE_FIGHT_SPIRIT_LIST, spirits);
        }

        public void OnUpgradeSkill(FightSpiritUpgradeSkillMsg_108_4 msg)
        {
            // fightSpiritlist must be filled first. An unknown spirit id or skill id leaves
            // everything unchanged.
            PCustomDataType.PFightSpirit data = fightSpiritlist.Find(fs => fs.fsId == msg.fsId);
            if (data != null)
            {
                int index = data.skills.FindIndex(s => s == msg.skillId);
                if(index >= 0)
                {
                    data.skills[index] = msg.newSkillId;
                    MeVo.instance.UpdateFightSpiritSkill(data.fsId, data.skills);
                    DataUpdateWithParam(UPDATE_SKILL, data);
                }
            }
        }

        public void UpdateWork(uint fsId, byte state, List<PCustomDataType.PWorkFightSpirit> work)
        {
            // The first work entry, or null when the list is empty, becomes the player's current
            // fight spirit.
            MeVo.instance.FightSpirit = work.Count == 0 ? null : work[0];

            //如果是工作，把之前的工作全取消掉
            if (state == 1)
            {
                foreach (PCustomDataType.PFightSpirit fSpirit in fightSpiritlist)
                {
                    fSpirit.state = 0;
                }
            }
            
            // Listeners get the full list only when fsId is found.
            PCustomDataType.PFightSpirit data = fightSpiritlist.Find(fs => fs.fsId == fsId);
            if (data != null)
            {
                data.state = state;
                DataUpdateWithParam(UPDATE_FIGHT_SPIRIT_LIST, fightSpiritlist);
            }
        }
        
    }
}
