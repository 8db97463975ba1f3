namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    /// <summary>Equip slots; the ring is worn at pos 13.</summary>
    public enum PlayerEquipPartTypeEnum : uint
    {
        MARRY_RING = 13
    }
}
