namespace com.game.module.map
{
    /// <summary>Kinds of instanced fights (SysMapVo.subtype of eMapType.FB, and of some PVP maps).</summary>
    public enum eMapFBChildType
    {
        MYSTIC_BOSS = 1,
        DREAM_COPY = 2,
        TEAM_DUEL = 3,
        JOB_DUEL = 4,
        BRAVE_DUEL = 5
    }
}
