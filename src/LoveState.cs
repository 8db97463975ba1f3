/// <summary>
/// 情缘状态
/// </summary>
public enum LoveState:byte
{
    /// <summary>
    /// Byte-backed, so every value must fit in 0 to 255.
    /// </summary>
    SingleDog = 0,	//爱情单身狗
    Love = 1,		//恋爱中
    Married = 2		//已成婚
}
