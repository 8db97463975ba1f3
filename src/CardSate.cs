/// <summary>
/// 卡牌状态
/// </summary>
public enum CardSate
{
    /// <summary>
    /// closed is 0 and the default; CardState is a separate enum.
    /// </summary>
    closed = 0, 	//未打开
    opened = 1		//已打开
}
