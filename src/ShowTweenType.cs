/// <summary>
/// UIBase作为UIWindow 打开和关闭动画类型
/// </summary>
public enum ShowTweenType
{
    /// <summary>
    /// NONE is 0, so an unset type plays no tween.
    /// </summary>
    NONE = 0,
    SCALE = 1,
    ALPHA = 2,
    DIY = 3
}
