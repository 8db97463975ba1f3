namespace com.game.consts
{
    /// <summary>Appraisal attribute kinds of an equipment (rows of type, percent flag, value, colour).</summary>
    public enum AttrType
    {
        ATTACK = 1,
        ATTACK10 = 2,
        PRO_ATTACK = 3,
        PRO_ATTACK10 = 4,
        WS = 5,
        PRO_WS = 6,
        MAGIC_WS = 7,
        CRIT = 8,
        TOUGHNESS = 9,
    }
}
