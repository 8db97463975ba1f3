/// <summary>
/// 界面类型
/// </summary>
public enum ExperienceViewType
{
    /// <summary>
    /// RCHD is 0 and the default; WILDBOSS is the highest value, 4.
    /// </summary>
    RCHD=0,         //日常
    XSHD = 1,       //限时活动
    JJKQ=2,         //经济刷怪
    Week = 3,       //在线刷怪
    WILDBOSS = 4    //野外BOSS
}
