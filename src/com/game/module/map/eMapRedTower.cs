namespace com.game.module.map
{
    /// <summary>The red tower's maps (SysMapVo.subtype of eMapType.PVP).</summary>
    public enum eMapRedTower
    {
        RED_TOWER_BLOOD_FB = 10,
        TIANSHEN_WAR_MAP = 11
    }
}
