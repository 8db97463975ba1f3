/// <summary>
/// Pet title tiers 1 to 4, from PuTong to ChuanShuo.
/// </summary>
public enum PetTitleConst
{
    PuTong = 1,
    GaoJi = 2,
    XiYou = 3,
    ChuanShuo = 4
}
