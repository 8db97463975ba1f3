namespace com.u3d.bases
{
    /// <summary>Special powers of weapons (DisplayVo.WeaponSpcID).</summary>
    public enum WeaponSpecial
    {
        Suck = 1
    }
}
