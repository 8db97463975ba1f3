/// <summary>
/// 采集类型
/// </summary>
public enum CollectType
{
    /// <summary>
    /// Values start at 1; the default of 0 has no name.
    /// </summary>
    Trap = 1,
    Monster = 2
}
