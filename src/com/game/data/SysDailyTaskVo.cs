namespace com.game.data
{
    /// <summary>
    /// 每日任务基础表
    /// </summary>
    public class SysDailyTaskVo
    {
        /// <summary>
        /// The loop codes 0 to 3 come from the comment.
        /// </summary>
        public uint unikey;
        /// <summary>
        /// 活动名称
        /// </summary>
        public string name;
        /// <summary>
        /// 0长期 1每天 2每周 3每月
        /// </summary>
        public byte loop_type;
        /// <summary>
        /// 参与奖励次数
        /// </summary>
        public uint number;
        /// <summary>
        /// desc
        /// </summary>
        public string desc;
        /// <summary>
        /// 是否固定完成任务
        /// </summary>
        public bool finish;
    }
}
