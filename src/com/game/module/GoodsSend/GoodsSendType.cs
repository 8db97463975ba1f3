namespace Com.Game.Module.GoodsSend
{
    /// <summary>
    /// 升退物品界面 顶部按钮切换
    /// </summary>
    public enum GoodsSendType
    {
        /// <summary>
        /// Numbering matches BackMaterialsType member for member.
        /// </summary>
        wing = 1,
        fashion = 2,
        mount = 3
    }
}
