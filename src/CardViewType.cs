/// <summary>
/// 式神界面类型
/// </summary>
public enum CardViewType
{
    /// <summary>
    /// No member is 0, so the default value has no name.
    /// </summary>
    shop = 1,
    compose = 2,
    refine = 3,
    forge = 4
}
