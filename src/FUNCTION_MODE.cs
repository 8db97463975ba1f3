public enum FUNCTION_MODE
{
    /// <summary>
    /// NORMAL is 0, so it is the default mode.
    /// </summary>
    NORMAL = 0, //正常情况       
    TW_CHECK = 1, //台湾送审状态
}
