namespace Com.Game.Module.GoodsSend
{
    /// <summary>
    /// 升退物品界面 回退置灰的物品
    /// </summary>
    public enum BackMaterialsType
    {
        /// <summary>
        /// Numbering matches GoodsSendType: wing 1, fashion 2, mount 3.
        /// </summary>
        wing=1,
        fashion=2,
        mount=3
    }
}
