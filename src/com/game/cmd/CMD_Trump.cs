namespace com.game.cmd
{
    /// <summary>Module 38 (the trump) and its requests: 38_25 change name, 38_26 check name.</summary>
    public enum CMD_Trump
    {
        CTRump = 38,
        TRUMP_CHANGE_NAME = 25,
        TRUMP_CHECK_NAME = 26,
    }
}
