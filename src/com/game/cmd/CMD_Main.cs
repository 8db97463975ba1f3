namespace com.game.cmd
{
    /// <summary>Module 3 (the role) and its requests: 3_7 change name, 3_8 check name.</summary>
    public enum CMD_Main
    {
        CMain = 3,
        MAIN_CHANGE_NAME = 7,
        MAIN_CHECK_NAME = 8,
    }
}
