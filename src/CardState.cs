/// <summary>
/// 宠物卡片状态
/// </summary>
public enum CardState
{
    /// <summary>
    /// explorer is 0, so an unset CardState reads as explorer.
    /// </summary>
    explorer = 0,//运行状态
    preview = 1,//预览
    openCard = 2//开卡页
}
