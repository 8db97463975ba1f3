/// <summary>
/// IOS_APPSTORE is 1 and GooglePay is 1000.
/// </summary>
public enum MONEY_PAY_MODE { 
	NORMAL = 0,          //原始渠道
	IOS_APPSTORE = 1,    //ios app store
	GooglePay = 1000,    //走google pay

    /// <summary>
    /// IOS台湾
    /// </summary>
    IOS_TW = 1100,
    /// <summary>
    /// IOS 英文
    /// </summary>
    IOS_EN = 2100,
    /// <summary>
    /// Mob 英文
    /// </summary>
    MOB_EN = 2200,
    /// <summary>
    /// 新马 中文
    /// </summary>
    XINMA_ZH = 6000,
    /// <summary>
    /// 快用应用市场(IOS平板)
    /// </summary>
    QUICK_APPSTORE = 7000,
    /// <summary>
    /// 泰国 中文
    /// </summary>
    THAI_PAY = 8000,
    /// <summary>
    /// 新马 英文 GooglePlay
    /// </summary>
    XINMA_EN_GP = 9400,
    /// <summary>
    /// 新马 英文 其他
    /// </summary>
    XINMA_EN_OTHER = 9500,

    /// <summary>
    /// 韩国 中文
    /// </summary>
    KR_GP = 9600,

    /// <summary>
    /// Other is 1200, so declaration order does not follow numeric order.
    /// </summary>
    Other = 1200  //其他
}
