/// <summary>
/// Const values are baked into callers, so rebuild them after changing it.
/// </summary>
public static class AndroidVersion
{
    /// <summary>
    /// android版本 如果相同则需要强制重装
    /// </summary>
    public const string VERSION = "v1.1.4";
}
