namespace com.game.data
{
    /// <summary>
    /// Time and reward fields are kept as raw text and not parsed here.
    /// </summary>
    public class SysDailyGoalVo
    {
        public uint unikey;
        public int id;
        public string name;
        /// <summary>
        /// 图标icon=90011
        /// </summary>
        public int[] icon;    
        public string desc;      
        public string item_reward;    
        /// <summary>
        /// 需要完成的次数
        /// </summary>
        public int need_times;
         /// <summary>
        /// 等级开启限制
        /// </summary>
        public int need_lvl;

        /// <summary>
        /// Stays null when the data leaves it blank.
        /// </summary>
        public string start_time;

        public string end_time;

        /// <summary>
        /// 资源
        /// </summary>
        public int res_id;

        /// <summary>
        /// 转向
        /// </summary>
        public int direction;
        


    }
}
