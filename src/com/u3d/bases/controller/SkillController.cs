using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.utils;
using com.game.module.fight.vo;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.module.DamageInfo;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The skills of one role and their cooldowns. Slot i holds LearnedSkillList[i]; cooldowns are
    /// in seconds and count down each frame.
    /// </summary>
    public class SkillController : MonoBehaviour
    {
        private const int SlotCount = 10;

        public ActionControler MeController;
        public List<uint> LearnedSkillList = new List<uint>();
        public List<SkillWarnData> WarnSkillData = new List<SkillWarnData>();
        public float[] TotalCdTimes = new float[SlotCount];
        public float[] LeftCdTimes = new float[SlotCount];
        public float[] LeftCdTimeRadio = new float[SlotCount];
        /// <summary>What is left of each cooldown after the role's cooldown reductions, 1 for none.</summary>
        public float[] TotalCdTimeRadio = new float[SlotCount];
        public int[] SkillMpCost = new int[SlotCount];
        public ActionDisplay LockEnemy;
        /// <summary>The angle that the next skill is cast at.</summary>
        public float moveAngle;
        /// <summary>The role may walk while the current skill plays.</summary>
        public bool SkillCanMove = true;

        /// <summary>The slot whose cooldown ends first among the learned skills.</summary>
        public int MinCDIndex
        {
            get
            {
                int index = 0;
                for (int i = 1; i < LearnedSkillList.Count && i < SlotCount; i++)
                {
                    if (LearnedSkillList[i] != 0 && LeftCdTimes[i] < LeftCdTimes[index])
                    {
                        index = i;
                    }
                }
                return index;
            }
        }

        public void Init()
        {
            InitTotalCdTime();
        }

        /// <summary>
        /// The slots from the role's skills: a player's slots 0 to 3 are the combo of its normal
        /// attack (its first skill), slots 4 on its other skills (the skill buttons, BattleSkillsView);
        /// any other role's slot i is its skill i.
        /// </summary>
        private void InitSlots()
        {
            BaseRoleVo vo = MeController.Me.GetVo() as BaseRoleVo;
            LearnedSkillList = vo != null ? new List<uint>(vo.skills) : new List<uint>();
            if (MeController.Me is com.u3d.bases.display.character.PlayerDisplay && LearnedSkillList.Count > 0)
            {
                LearnedSkillList.InsertRange(0, new uint[] { LearnedSkillList[0], LearnedSkillList[0], LearnedSkillList[0] });
            }
            WarnSkillData.Clear();
            foreach (uint id in LearnedSkillList)
            {
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                WarnSkillData.Add(skillVo != null && skillVo.warn_eff > 0
                    ? new SkillWarnData { effectId = skillVo.warn_eff.ToString(), scaleX = 1, scaleZ = 1, warnTime = skillVo.warn_time / 1000f }
                    : null);
            }
        }

        /// <summary>Reads each slot (its learned skill) and its cooldown and mana cost from the skill table, less the role's reductions.</summary>
        public void InitTotalCdTime()
        {
            InitSlots();
            BaseRoleVo vo = MeController.Me.GetVo() as BaseRoleVo;
            uint[] cdRes = vo != null ? vo.SkillCdRes : null;
            for (int i = 0; i < SlotCount; i++)
            {
                TotalCdTimes[i] = 0;
                TotalCdTimeRadio[i] = 1;
                SkillMpCost[i] = 0;
                if (i >= LearnedSkillList.Count || LearnedSkillList[i] == 0)
                {
                    continue;
                }
                SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[i]);
                if (skillVo == null)
                {
                    continue;
                }
                float cd = skillVo.cd / 1000f;
                if (cdRes != null && i < cdRes.Length && cdRes[i] > 0 && cd > 0)
                {
                    float reduced = Mathf.Max(0, cd - cdRes[i] / 1000f);
                    TotalCdTimeRadio[i] = reduced / cd;
                }
                TotalCdTimes[i] = cd;
                SkillMpCost[i] = skillVo.need_type == 1 ? skillVo.need_value : 0;
            }
        }

        public bool IsSkillCdReady(int index)
        {
            return index >= 0 && index < LearnedSkillList.Count && LearnedSkillList[index] != 0 && LeftCdTimes[index] <= 0;
        }

        /// <summary>Casts the skill of a slot when its cooldown is over and the caster is not in the death state (till he stands); gives the cooldown started, 0 when nothing was cast.</summary>
        public float RequestUseSkill(int index)
        {
            if (!IsSkillCdReady(index) || MeController.ACTControler?.State == ActionState.DEATH)
            {
                return 0;
            }
            float cd = TotalCdTimes[index] * TotalCdTimeRadio[index];
            LeftCdTimes[index] = cd;
            LeftCdTimeRadio[index] = cd > 0 ? 1 : 0;
            if (MeController != null && MeController.ACTControler != null)
            {
                MeController.ACTControler.SetState(ActionState.ATTACK1 + (index < 4 ? index : 0));
            }
            Hit(BaseDataMgr.instance.GetSysSkillBaseVo(LearnedSkillList[index]));
            return cd;
        }

        /// <summary>
        /// A skill's hit: each living enemy that it reaches (cover_height, DamageCheck) loses the
        /// caster's attack times the skill's data_per hundredths of a percent, less its defence, at least 1 (a player's
        /// crystal shield that covers him takes it instead, CrystalShieldMgr.CheckAbsorb); one left
        /// with none dies (its attack controller plays the death). The skill's buff goes on each
        /// enemy that outlives the hit (buff_target 5) or on the caster (1). The local player's hits
        /// add to his damage of the fight (DamageInfoView); on a map that the server syncs, they are
        /// reported (13.12).
        /// </summary>
        private void Hit(SysSkillBaseVo skillVo)
        {
            BaseRoleVo me = MeController.Me.GetVo() as BaseRoleVo;
            if (skillVo == null || me == null)
            {
                return;
            }
            Damage damage = new Damage { skillVo = skillVo, ownerPoint = transform.position };
            List<PHurt> hurts = new List<PHurt>();
            foreach (ActionDisplay enemy in GetEnemyDisplay(skillVo))
            {
                if (!DamageCheck.Instance.IsSkillCovered(damage, transform, enemy, true))
                {
                    continue;
                }
                BaseRoleVo vo = enemy.GetVo() as BaseRoleVo;
                ulong att = me.Att * (ulong)skillVo.data_per / 10000;
                ulong hurt = att > vo.DefP + 1 ? att - vo.DefP : 1;
                hurts.Add(DamageCheck.Instance.GetSkillPDamage(vo, MeController.Me as ActionDisplay, hurt, (uint)skillVo.id));
                if (MeController.Me == AppMap.Instance.me)
                {
                    DamageInfoView.DamageVos[0].AddValue(hurt, 0, 0, 0);
                }
                if (vo is PlayerVo && com.game.module.map.CrystalShieldMgr.instance.CheckAbsorb(vo.Id, enemy.Controller.transform.position, hurt))
                {
                    continue;
                }
                if (hurt >= vo.CurHp)
                {
                    DamageCheck.Instance.OtherDead(vo, enemy, transform, vo.CurHp);
                }
                else
                {
                    DamageCheck.Instance.OtherReduceHp(vo, enemy, transform, hurt, vo.CurHp);
                    DamageCheck.Instance.DoSkillBuff(skillVo, enemy, MapParser.Instance.NeedSyn, 5, MeController.Me);
                }
            }
            DamageCheck.Instance.DoSkillBuff(skillVo, MeController.Me as ActionDisplay, MapParser.Instance.NeedSyn, 1, MeController.Me);
            if (hurts.Count > 0 && MapParser.Instance.NeedSyn && MeController.Me == AppMap.Instance.me)
            {
                Singleton<SkillMode>.Instance.SendHeroSkillDamageList(hurts);
            }
        }

        public void UseSkillById(uint skillId)
        {
            RequestUseSkill(LearnedSkillList.IndexOf(skillId));
        }

        /// <summary>The fight screen's pet button: the pet's talent (PetSkillItem shows its icon, GuidePetTalentSkill names it), which its controller plays.</summary>
        public void RequestUseTrumpSkill(bool force)
        {
            MeController.trumpSkillController.UseTalentSkill();
        }

        public void clearSkillCD(int index)
        {
            LeftCdTimes[index] = 0;
            LeftCdTimeRadio[index] = 0;
        }

        public static bool IsBuffSkill(SysSkillBaseVo skillVo)
        {
            return skillVo != null && skillVo.buff_target != 0;
        }

        /// <summary>The enemies of this role standing on the map, alive.</summary>
        public IList<ActionDisplay> GetEnemyDisplay(SysSkillBaseVo skillVo = null, bool includeHidden = false)
        {
            List<ActionDisplay> enemies = new List<ActionDisplay>();
            BaseDisplay meDisplay = MeController.Me;
            bool mine = meDisplay is com.u3d.bases.display.character.PlayerDisplay || meDisplay is com.u3d.bases.display.character.PetDisplay;
            if (mine)
            {
                foreach (ActionDisplay monster in AppMap.Instance.monsterList)
                {
                    BaseRoleVo vo = monster.GetVo() as BaseRoleVo;
                    if (vo != null && vo.CurHp > 0 && (includeHidden || !monster.NoBeFind))
                    {
                        enemies.Add(monster);
                    }
                }
            }
            // A player's (or his pet's) enemies are also the players of another fight camp (a duel's rival).
            PlayerVo camp = meDisplay.GetVo() as PlayerVo ?? (meDisplay.GetVo() is TrumpVo ? ((TrumpVo)meDisplay.GetVo()).MasterVo : null);
            foreach (ActionDisplay player in AppMap.Instance.playerList)
            {
                PlayerVo vo = player.GetVo() as PlayerVo;
                if (vo != null && vo.CurHp > 0 && (includeHidden || !player.NoBeFind) && (!mine || camp != null && vo.fightCamp != camp.fightCamp))
                {
                    enemies.Add(player);
                }
            }
            return enemies;
        }

        /// <summary>The nearest enemy within distance (world units), or null.</summary>
        public ActionDisplay FindNearestEnemy(float distance, SysSkillBaseVo skillVo)
        {
            ActionDisplay nearest = null;
            float best = distance;
            foreach (ActionDisplay enemy in GetEnemyDisplay(skillVo, false))
            {
                if (enemy.GoBase == null)
                {
                    continue;
                }
                float d = Vector3.Distance(enemy.GoBase.transform.position, transform.position);
                if (d <= best)
                {
                    best = d;
                    nearest = enemy;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Whether a hit of damage lands on its target (damage.LockEnemy): a living enemy is
        /// queued an injured action and true is given.
        /// </summary>
        public bool CheckDamage(Damage damage, int index = 0, bool isBullet = false, bool hasShowAttackedSound = false)
        {
            ActionDisplay enemy = damage.LockEnemy;
            BaseRoleVo vo = enemy == null ? null : enemy.GetVo() as BaseRoleVo;
            if (vo == null || vo.CurHp == 0 || enemy.Controller == null || enemy.Controller.AttackController == null)
            {
                return false;
            }
            enemy.Controller.AttackController.AddAttackList(new ActionVo { ActionType = "injured", TargetPoint = transform.position });
            return true;
        }

        /// <summary>Plays a skill's effect where the role stands, as its action row shows it.</summary>
        public void ShowSkillEffect(SysSkillActionVo actionVo, SysSkillBaseVo skillVo)
        {
            if (actionVo == null || skillVo == null)
            {
                return;
            }
            EffectMgr.Instance.CreateSkillEffect(new Effect
            {
                URL = UrlUtils.GetSkillEffectUrl(skillVo.id.ToString()),
                BasePosition = transform.position,
                Offset = Vector3.zero,
                SkillController = this
            });
        }

        private void Update()
        {
            for (int i = 0; i < SlotCount; i++)
            {
                if (LeftCdTimes[i] > 0)
                {
                    LeftCdTimes[i] = Mathf.Max(0, LeftCdTimes[i] - Time.deltaTime);
                    float total = TotalCdTimes[i] * TotalCdTimeRadio[i];
                    LeftCdTimeRadio[i] = total > 0 ? LeftCdTimes[i] / total : 0;
                }
            }
        }
    }
}
