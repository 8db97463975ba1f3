/// <summary>Shared kinds of the main protocol.</summary>
public class MainProto
{
    /// <summary>
    /// The kinds of equipment (SysEquipVo.type) by the bag they go to; the fashion bag's kind is
    /// GoodsConst.EquipType.Fashion.
    /// </summary>
    public enum EPackageType
    {
        PACK_FASHIONSEQUIPBAG = 2,
    }
}
