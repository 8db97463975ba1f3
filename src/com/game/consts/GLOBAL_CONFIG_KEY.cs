namespace com.game.consts
{
    /// <summary>Keys of the global settings the server sends as key/value pairs (GameConfig.setKeyStringDic).</summary>
    public enum GLOBAL_CONFIG_KEY : byte
    {
        FUNC_MODE = 1,
        BANSHU,
        GOOGLE_PAY_MODE,
        QUICKTIME_CHECK_OPEN,
        CHECK_PROGRESS_OPEN,
        COMMONAUTHKEY,
        QQINVITEFRIEND,
        SANDBOX_PAY_MODE,
        NOUPLOAD_CLIENT_ERROR,
        ALIYUN_KEY,
        ALIYUN_PSW,
        ALIYUN_BUCKET,
        ALIYUN_ENDPOINT,
        SERVERUPDATEVERSION,
        MONEYPAYMODE,
        IPAYMONEY,
        HEADICONST
    }
}
