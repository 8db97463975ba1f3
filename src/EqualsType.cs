public enum EqualsType
{
    /// <summary>
    /// Equals is 0, so an unset EqualsType means equality.
    /// </summary>
    Equals   = 0,    //等于
    NotEqual = 1,    //不等于
    Greater  = 2,    //大于
    Less     = 3     //小于
}
