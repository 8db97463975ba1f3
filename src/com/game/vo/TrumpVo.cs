/*
 * Holds client state for a trump, a BaseRoleVo with a MasterVo, built around the server record
 * pTrump. Assigning pTrump is the central step: it clears the cached SysTrump config, refreshes
 * AttType from it, rebuilds the normal and transform skill lists, and recomputes propertyDic,
 * using attr when it is set. So attr must be assigned before pTrump if its values are to enter
 * that calculation. The CurHp setter passes HP changes on to data-update events and to the
 * controller. The assist helpers read only the assist fields of pTrump.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.LocalVar;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.Trump;
using System;
using System.Collections.Generic;

namespace com.game.vo
{
    [System.Serializable]
    public class TrumpVo : BaseRoleVo
    {
        private SysTrumpVo _sysTrump;
        private PCustomDataType.PTrump _pTrump;
        private uint _talentSkill;
        public PlayerVo MasterVo;
        public com.u3d.bases.display.character.PlayerDisplay MasterDisplay;
        private List<TrumpNormalSkillVo> _normalskillList;
        private List<TrumpNormalSkillVo> _transkillList;
        public ulong PlayerRoleId;
        public int critType;
        public int attackByHurt;
        public int attackByHurtPer;
        public int poisonHurt;
        public float critRatio = 1f;
        public uint addMasterMpRecover;
        public Dictionary<int, List<TrumpSpecialEffectVo>> trumpSpecialEffects = new Dictionary<int, List<TrumpSpecialEffectVo>>();
        public byte group;
        public byte set;

        /// <summary>
        /// Keeps only the low 32 bits in the default unchecked context, so 0x1_0000_0005 gives 5.
        /// </summary>
        public static uint long2int(ulong id)
        {
            return (uint)id;
        }

        public override ulong CurHp
        {
            get
            {
                return base.CurHp;
            }
            set
            {
                // Only a real change raises the events and controller work below, so assigning the
                // same HP again does nothing.
                if (value != this.CurHp)
                {
                    base.CurHp = value;
                    // The owner's own client gets the pet-HP update on MeVo on any map, city
                    // included.
                    if (this.MasterVo != null && MeVo.instance.Id == this.MasterVo.Id)
                    {
                        MeVo.instance.DataUpdate(MeVo.DataMyPetHpUpdate, null);
                    }
                    // Outside city maps, the per-trump HP event is raised for other players'
                    // trumps, or for any trump when IsZiFuFight is set.
                    if (((MapParser.Instance.MapVo != null) && (MapParser.Instance.MapVo.type != com.u3d.bases.MapType.CITY)) && (this.MasterVo != null))
                    {
                        if ((MeVo.instance.Id != this.MasterVo.Id) || MapParser.Instance.IsZiFuFight)
                        {
                            this.DataUpdate(BaseRoleVo.DATA_HP_UPDATE, null);
                        }
                    }
                    if (this.Controller != null)
                    {
                        // Passes the lost share of max HP in ten-thousandths: Hp 2000 and CurHp
                        // 500 give (1500 * 10000) / 2000 = 7500.
                        this.Controller.trumpSkillController.CheckAddAttackByHurt((uint)(((this.Hp - this.CurHp) * 10000f) / this.Hp));
                        // A trump still in the death state whose HP becomes positive is revived:
                        // idle animation, foot shadow and around-skill effect come back.
                        if ((this.Controller.ACTControler.State == ActionState.DEATH) && (this.CurHp > 0L))
                        {
                            this.Controller.ACTControler.SetImmediately("idel");
                            this.Controller.Me.ShowFootShadow(true);
                            this.Controller.trumpSkillController.AddAroundSkillEffect();
                        }
                    }
                }
            }
        }

        public bool isAssist()
        {
            return (pTrump.isAssist == 1);
        }

        public bool canAssist()
        {
            // A trump can assist only when it is not assisting itself and its own assist list is
            // empty.
            return !isAssist() && 0 == getAssistsCount();
        }

        public int getAssistsCount()
        {
            // A null assist list counts as zero assists.
            return pTrump.assistList == null ? 0 : pTrump.assistList.Count;
        }

        public List<uint> getAssits()
        {
            // May return null, whereas getAssistsCount maps a null list to zero.
            return pTrump.assistList;
        }

        public PCustomDataType.PBaseAttr attr { get; set; }

        public Dictionary<PropertyConst, long> propertyDic { get; private set; }

        public uint trumpId
        {
            // Reads pTrump directly, so this fails when pTrump has not been assigned.
            get { return pTrump.trumpId; }
        }

        public uint talentSkill
        {
            get { return pTrump.talentSkill; }
        }

        public ulong fight { get; set; }

        public PCustomDataType.PTrump pTrump
        {
            get { return _pTrump; }
            // AttType comes from SysTrump, which is reset here and looked up again on the next read,
            // so it follows the current trumpId.
            set
            {
                _pTrump = value;
                _sysTrump = null;
                //需要更新下AttType 
                AttType = (AttType)SysTrump.type;
                // New list objects replace the old ones, so any list obtained before this
                // assignment keeps the previous skills.
                _normalskillList = TrumpLogic.CreateTrumpNormalSkillList(_pTrump);
                _transkillList = TrumpLogic.CreateTrumpTransSkillList(_pTrump);
                // attr is read only here, so setting attr later leaves propertyDic unchanged until
                // pTrump is assigned again.
                if (attr != null)
                {
                    propertyDic = TrumpLogic.calcTrumpAllProperty(attr, this);
                }
                else
                {
                    propertyDic = TrumpLogic.calcTrumpAllProperty(this);
                }
            }
        }

        public bool IsMoHua()
        {
            // Only a magic value of exactly 1000 counts; every other value, higher ones included,
            // does not.
            return (pTrump.magic == 1000 ? true : false);
        }

        public List<TrumpNormalSkillVo> normalSkillList
        {
            get { return _normalskillList; }
        }

        public List<TrumpNormalSkillVo> transkillList
        {
            get { return _transkillList; }
        }

        public SysTrumpVo SysTrump
        {
            get
            {
                // The cache lasts until pTrump is reassigned; a null lookup is retried on each
                // read.
                if (_sysTrump == null)
                {
                    _sysTrump = BaseDataMgr.instance.GetSysTrump(this.trumpId);
                }
                return _sysTrump;
            }
        }

        public void setUnEmbedMarks(ushort markId)
        {
            // With no record yet the mark id is dropped without effect.
            if (pTrump == null)
            {
                return;
            }

            pTrump.callMark = markId;
        }
    }
}
