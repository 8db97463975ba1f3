using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    /// <summary>
    /// A monster on the map; its fixed values come from the monster table row of monsterId.
    /// </summary>
    public class MonsterVo : BaseRoleVo
    {
        public uint monsterId;
        /// <summary>A robot looks like a player and keeps the model values set on it.</summary>
        public bool isRobot;
        public bool NoAi;
        public bool isProtectTaskNpc;
        public bool isHaveHatred;
        public bool SheldLock;
        public int CurSheldDef;
        /// <summary>Who the monster hates, the most hated first.</summary>
        public List<Hatred> HatredValues = new List<Hatred>();

        public SysMonsterVo MonsterVO
        {
            get { return BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId); }
        }

        public bool isMyGuildMonster(MeVo me)
        {
            return guildId != 0 && guildId == me.guildId;
        }

        /// <summary>Adds value to the hatred of target (a new entry when first seen); with sort the list is reordered, most hated first.</summary>
        public void AddHatred(ActionDisplay target, ulong value, bool sort)
        {
            if (target == null)
            {
                return;
            }
            ulong id = target.GetVo().Id;
            Hatred hatred = HatredValues.Find(h => h.id == id);
            if (hatred == null)
            {
                hatred = new Hatred { id = id, type = target is PlayerDisplay ? 0 : 1 };
                HatredValues.Add(hatred);
            }
            hatred.value += value;
            if (sort)
            {
                HatredValues.Sort((a, b) => b.value.CompareTo(a.value));
            }
        }
    }
}
