/// <summary>
/// 绑定账号奖励领取状态
/// </summary>
public enum BindAcountAwardType
{
    /// <summary>
    /// None is 0, so an unset field reads as None.
    /// </summary>
    None = 0,      //无
    Not = 1,       //未领取
    Get = 2        //已领取
}
