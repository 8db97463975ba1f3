/// <summary>
/// 契约类型
/// </summary>
public enum ContractType
{
    /// <summary>
    /// Values run from 1 to 4; none of them is 0.
    /// </summary>
    TYPE_HP = 1,
    TYPE_ATK = 2,
    TYPE_DEF_P = 3,
    TYPE_DEF_M = 4
}
