namespace Com.Game.Consts
{
    /// <summary>
    /// 界面级别
    /// 用于控制界面最上级的显示g
    /// 正数为在最顶级界面，负数最下级界面
    /// </summary>
    public enum PanelDepth
    {
        /// <summary>
        /// Both values are positive, so both fall in the top band described above.
        /// </summary>
        LoadingView = 400,
        RoleView = 200
    }
}
