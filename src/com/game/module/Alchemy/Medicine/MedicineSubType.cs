namespace com.game.module.Alchemy.Medicine
{
    /// <summary>Kinds of medicine, one a column of the growth table.</summary>
    public enum MedicineSubType : byte
    {
        HURT = 1,
        ATTMAX,
        HP,
        DEFP,
        DEFM
    }
}
