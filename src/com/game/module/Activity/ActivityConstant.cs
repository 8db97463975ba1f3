namespace com.game.module.Activity
{
    /// <summary>
    /// 领取的方式
    /// </summary>
    public class ActivityConstant
    {
        /// <summary>
        /// 登陆奖励
        /// </summary>
        public const int LOGIN_REWARD = 1000001;

        /// <summary>
        /// 等级奖励
        /// </summary>
        public const int LEVEL_REWARD = 1000003;

        /// <summary>
        /// 在线时间奖励
        /// </summary>
        public const int ONLINE_REWARD = 1000004;

        /// <summary>
        /// 战力奖励
        /// </summary>
        public const int ZHANLI_REWARD = 1000005;

        /// <summary>
        /// 微端绑定奖励
        /// </summary>
        public const int BIND_REWARD = 1000006;

        /// <summary>
        /// 微端绑定玩家邀请
        /// </summary>
        public const int FBINVITE_REWARD = 1000010;

        /// <summary>
        /// 登陆限时活动
        /// </summary>
        public const int LOGIN_LIMIT_TIME = 1001;

        /// <summary>
        /// 八小时奖励
        /// </summary>
        public const int HOUR8_REWARD = 1002;

        /// <summary>
        /// 登陆限时活动，限时时间长度 单位：天
        /// </summary>
        public const int LOGIN_LIMIT_TIMElENGTH = 4;

        /// <summary>
        /// 回归奖励，限时时间长度 单位：天
        /// </summary>
        public const int RETURN_LANDING_IDLENGTH = 5;

        /// <summary>
        /// Paired by name with RETURN_LANDING_IDLENGTH, the five-day limit above. Unlike the
        /// 100000x reward ids, it stands alone, so keep it from matching any other constant here.
        /// </summary>
        public const int RETURN_LANDING = 10000;

        /// <summary>
        /// 帮派任务奖励
        /// </summary>
        public const int GUILD_MTASK_REWARD = 1000007;
    }
}
