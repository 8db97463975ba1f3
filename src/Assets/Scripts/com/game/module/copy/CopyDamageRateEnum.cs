namespace Assets.Scripts.com.game.module.copy
{
    /// <summary>
    /// 副本伤害倍率，数据库表SysCopyCoefficientVo
    /// </summary>
    public enum CopyDamageRateEnum
    {
        /// <summary>
        /// 90% - 110%
        /// </summary>
        C = 1,
        /// <summary>
        /// 110% - 130%
        /// </summary>
        B = 2,
        /// <summary>
        /// 130% - 150%
        /// </summary>
        A = 3,
        /// <summary>
        /// 150% - 170%
        /// </summary>
        S = 4
    }
}
