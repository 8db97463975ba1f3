namespace com.game.consts
{
    /// <summary>
    /// Switches of GameConfig.isFuncOpen (the server's list of closed functions); the special
    /// switches count from 20001 (20002 to 20004 are used by number), the role icon's is chosen next.
    /// </summary>
    public enum FuncOpenConst
    {
        New_RoleIcon = 20005
    }
}
