namespace com.game.data
{
    public class SysCrossServerBossVo        
    {
        public uint unikey;
        public uint id;

        /// <summary>
        /// boss的怪物id
        /// </summary>
        public uint monster;

        /// <summary>
        /// 怪物的最大血量
        /// </summary>
        public uint max_harm;

        /// <summary>
        /// [[等级][道具id,数量]]
        /// </summary>
        public uint[][] show_reward;
       
    }
}
