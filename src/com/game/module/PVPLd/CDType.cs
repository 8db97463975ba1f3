namespace com.game.module.PVPLd
{
    /// <summary>
    /// Normal = 0 is the default; the other values name why the cooldown applies.
    /// </summary>
    public enum CDType
    {
        Normal = 0,
        DIE =1, //死亡
        QUIT =2, // 退出
        ActOver = 3 //活动结束
    }
}
