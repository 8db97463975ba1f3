/// <summary>
/// 成就位置类型
/// </summary>
public enum WindowType
{
    /// <summary>
    /// Values run from 1 to 5; none of them is 0.
    /// </summary>
    soulStar = 1,//成就界面
    soulStarRefine = 2,//成就升级界面
    soulStarStren = 3,//成就突破
    soulStarFumo = 4,//成就附魔界面
    soulStarCarve = 5//成就刻印界面
}
