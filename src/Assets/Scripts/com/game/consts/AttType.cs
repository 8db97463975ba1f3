namespace Assets.Scripts.com.game.consts
{
    /// <summary>
    /// 目标类型
    /// </summary>
    public enum AttType
    {
        /// <summary>
        /// Values are 1 and 2, so the default of 0 has no name.
        /// </summary>
        phy = 1,	//物理
        mag = 2		//魔法
    }
}
