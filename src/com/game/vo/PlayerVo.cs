using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;
using PCustomDataType;
using Com.Game.Module.Buff;
using com.game.module.FightAwake;

namespace com.game.vo
{
    /// <summary>
    /// A player on the map, the local one (MeVo) or another; filled from the map's role data.
    /// </summary>
    public class PlayerVo : BaseRoleVo
    {
        public byte sex;
        public byte vip;
        public ulong fightPoint;
        public byte fightCamp;
        public string guildName = string.Empty;
        public byte guildPosition;
        public List<uint> titleList = new List<uint>();
        public uint medalID;
        public ushort stageLevel;
        public byte AchieveLvl;
        public byte FameTitleId;
        public LoveState loveState;
        public ulong loveId;
        public string loveName = string.Empty;
        public GuardVo guardVO;
        public PWorkFightSpirit FightSpirit;
        /// <summary>Set on robot players that the client drives itself; they are never hidden.</summary>
        public bool isMachine;
        /// <summary>A follower that walks behind its lover instead of standing alone.</summary>
        public bool IsFollowLove;
        public ulong followMasterId;
        public float followEndTime;
        public List<TrumpVo> lingBaoList = new List<TrumpVo>();
        public List<List<TrumpVo>> groupTrumpList = new List<List<TrumpVo>>();
        public int currTrumpGroup;

        /// <summary>Told of this player's display once its model has loaded (robots get their AI so).</summary>
        public System.Action<PlayerDisplay> CreateCallBack
        {
            set { ModelLoadCallBack += display => value(display as PlayerDisplay); }
        }

        public SysRoleBaseInfoVo SysRoleBaseInfo
        {
            get { return BaseDataMgr.instance.GetSysRoleBaseInfo(job); }
        }

        public void AddLingBaoVO(TrumpVo vo)
        {
            // The companion's master, whom its AI and talent follow (PetAiController, TrumpTalentSkillController).
            vo.MasterVo = this;
            lingBaoList.Add(vo);
        }

        /// <summary>A companion of this player by its id on the map.</summary>
        public TrumpVo GetLingBaoVO(uint id)
        {
            return lingBaoList.Find(vo => vo.Id == id);
        }

        /// <summary>Shows this player's titles over its display, if it stands on the map.</summary>
        public void UpdateTitleInfo()
        {
            PlayerDisplay display = AppMap.Instance.GetPlayer(Id.ToString());
            if (display != null)
            {
                display.SetTitleId(titleList);
            }
        }

        /// <summary>A debuff on the player meets the talent of its fight spirit, which may end it at once.</summary>
        public void CheckFightSpiritBuff(BuffData buff)
        {
            if (FightSpirit == null)
            {
                return;
            }
            new FightSpiritTalentSkillAtts(this, FightSpirit.talentSkill).CheckBuff(buff);
        }
    }
}
