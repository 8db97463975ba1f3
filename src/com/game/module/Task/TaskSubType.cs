namespace com.game.module.Task
{
    /// <summary>
    /// The values run 1 to 14 and then jump to 23; Collection names the same value as cj, so the values are not contiguous.
    /// </summary>
    public enum TaskSubType
    {
        zs = 1,
        sd = 2,
        gm = 3,
        hd = 4,
        npc = 5,
        pfb = 6,
        jfb = 7,
        kfb = 8,
        cj = 9,
        sh = 10,
        t = 11,
        sr = 12,
        tznpc = 13,
        RiChang = 14,
        Collection = cj,
        actexchange=23
    }
}
