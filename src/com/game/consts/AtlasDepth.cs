namespace Com.Game.Consts
{
    /// <summary>
    /// 图集级数  1级 = 2000 Alpha
    /// </summary>
    public enum AtlasDepth
    {
        /// <summary>
        /// 公用
        /// </summary>
        Common = 0,

        /// <summary>
        /// Common is 0, the default; Font is 500.
        /// </summary>
        Font = 500,
    }
}
