namespace com.game.cmd
{
    /// <summary>Requests of module 14 (smelting): 14_11 polish, 14_12 upgrade.</summary>
    public enum SmeltCMD
    {
        CMD_SMELT_POLISH = 11,
        CMD_SMELT_UPGRADE = 12,
    }
}
