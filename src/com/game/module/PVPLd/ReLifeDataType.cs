namespace com.game.module.PVPLd
{
    /// <summary>Kinds of revive sent with RoleMode.ReLife; BLW is the revive after the countdown, as the other battle maps send 4.</summary>
    public enum ReLifeDataType
    {
        BLW = 4,
    }
}
