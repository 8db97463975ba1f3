/*
 * Combines one partner-skill config row with the server's PLoveSkill state to supply the lock
 * state, level, upgrade progress and cost of the skill. Until updatePSkill is called, p is null,
 * which means locked, and skill data comes from the row's base skill. After that call, skill data
 * follows the server's skill id.
 */
using com.game.data;
using PCustomDataType;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.manager;

namespace com.game.module.Love
{
    public class PartnerSkillVO
    {
        SysPartnerSkillVo vo;
        public PartnerSkillVO(SysPartnerSkillVo vo)
        {
            this.vo = vo;
        }

        /// <summary>
        /// Loaded from vo.skill on first read and cached; updatePSkill replaces the cached entry.
        /// </summary>
        private SysSkillBaseVo skill
        {
            get
            {
                if (_skill == null)
                    _skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)vo.skill);
                return _skill;
            }
        }
        SysSkillBaseVo _skill;

        PLoveSkill p;
        /// <summary>
        /// 更新当前进度
        /// </summary>
        public void updateProgress(uint sum)
        {
            // Before unlock there is no PLoveSkill, so progress updates are dropped.
            if (p != null)
            {
                p.sum = sum;
            }
        }
        /// <summary>
        /// 更新技能数据
        /// </summary>
        public void updatePSkill(PLoveSkill p)
        {
            this.p = p;
            _skill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(p.skillid);
        }
        /// <summary>
        /// 技能图标
        /// </summary>
        public int skillIcon { get { return skill.icon; } }

        /// <summary>
        /// 该技能是否锁定 服务器通知解锁之前默认锁定
        /// </summary>
        public bool isLocked
        {
            get
            {
                return p == null;

            }
        }

        /// <summary>
        /// 当前的进度
        /// </summary>
        public float curProgress
        {
            get
            {
                // Example: a need of 50 and a sum of 25 gives 0.5. Max level, a locked skill or a
                // need of zero gives 0.
                if (isMaxLevel || p == null)
                    return 0;
                uint needValue = needConsumeItemNum;

                if (needValue == 0) return 0;

                return ((float)p.sum * 1) / needValue;
            }
        }

        /// <summary>
        /// 技能升级经验使用完，可以升级
        /// </summary>
        public bool canUpgrade
        {
            get
            {
                if (isMaxLevel || p == null)
                    return false;
                // When the level has no cost row, the need is 0, so any sum passes.
                return p.sum >= needConsumeItemNum;
            }
        }
        /// <summary>
        /// 是否满级
        /// </summary>
        public bool isMaxLevel
        {
            // A next skill id of 0 marks the last level.
            get { return skill.next == 0; }
        }

        /// <summary>
        /// 背包数量是否大于0，如果没有解锁的技能也不能使用
        /// </summary>
        public bool canFeed
        {
            get
            {
                if (isMaxLevel || p == null)
                    return false;

                // Counts the current level's cost item in the bag.
                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(consumeItemId);
                return count > 0;
            }
        }

        /// <summary>
        /// 该技能的名称
        /// </summary>
        public string skillName { get { return skill.name; } }
        /// <summary>
        /// 当前技能的等级
        /// </summary>
        public int skillLevel { get { return skill.skill_lvl; } }

        /// <summary>
        /// 解锁该技能需要的亲密度
        /// </summary>
        public int unLockLoveValue { get { return vo.qinmi; } }

        /// <summary>
        /// 当前技能的描述
        /// </summary>
        public string skillDesc { get { return skill.desc; } }

        /// <summary>
        /// 升级后的描述（没有返回null）
        /// </summary>
        public string nextSkillDesc
        {
            get
            {
                int next = skill.next;
                if (next != 0)
                {
                    SysSkillBaseVo nextSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)next);
                    return nextSkill.desc;

                }
                return null;
            }
        }
        /// <summary>
        /// 升级技能需要使用的物品数量
        /// </summary>
        public uint needConsumeItemNum
        {
            get
            {
                // vo.goods holds one [item id, count] row per level, indexed by level minus 1, so
                // level 2 reads goods[1]. Levels past the last row give 0.
                int level = skillLevel - 1;
                if (vo.goods.Length > level)
                {
                    return vo.goods[level][1];
                }
                return 0;
            }
        }
        /// <summary>
        /// 升级需要使用的物品
        /// </summary>
        public uint consumeItemId
        {
            get
            {
                int level = skillLevel - 1;
                if (vo.goods.Length > level)
                {
                    return vo.goods[level][0];
                }
                return 0;
            }
        }

        /// <summary>
        /// 技能的ID
        /// </summary>
        public int id { get { return vo.id; } }
    }
}
