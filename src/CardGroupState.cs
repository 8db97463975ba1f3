/// <summary>
/// 牌组状态
/// </summary>
public enum CardGroupState
{
    /// <summary>
    /// leisure is 0, so it is the default value.
    /// </summary>
    leisure = 0,	//空闲
    used = 1		//占用
}
