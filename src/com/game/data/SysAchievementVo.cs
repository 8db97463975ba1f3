using UnityEngine;

namespace com.game.data
{
    /// <summary>
    /// Here the condition is a ulong, while the older achieve row keeps it as text.
    /// </summary>
    public class SysAchievementVo
    {
        public uint unikey;
        /** 成就id (主键)**/
        public int id;
        /// <summary>
        /// achievement 
        /// </summary>
        public string name;
        /** 成就中分类**/
        public int type;
        /// <summary>
        /// getSubtype
        /// </summary>
        public int subtype;
        /// <summary>
        /// getLevel
        /// </summary>
        public int level;
        /// <summary>
        /// 达成条件Condition
        /// </summary>
        public ulong condition;
        /// <summary>
        /// 对应4个属性的点数attr
        /// </summary>
        public uint[] attr;
        /// <summary>
        /// 奖励Reward
        /// </summary>
        public int reward;
        /// <summary>
        /// 描述description
        /// </summary>
        public string dec;
    }
}
