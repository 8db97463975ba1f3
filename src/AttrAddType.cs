/// <summary>
/// Only Fixed is explicit: Percent is 1 and RatioLv is 2.
/// </summary>
public enum AttrAddType
{
    Fixed = 0,      //固定值	
    Percent,        //百分比	
    RatioLv,
}
