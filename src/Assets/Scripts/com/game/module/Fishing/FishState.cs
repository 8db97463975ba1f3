namespace Assets.Scripts.com.game.module.Fishing
{
    /// <summary>
    /// 玩家钓鱼状态
    /// </summary>
    public enum FishState : int
    {
        /// <summary>
        /// 钓鱼 （挂机）
        /// </summary>
        FISHING = 0,
        /// <summary>
        /// 准备甩竿
        /// </summary>
        READY_SWING_ROD = 1,
        /// <summary>
        /// 甩竿 （钓鱼中）
        /// </summary>
        SWING_ROD = 2,
        /// <summary>
        /// 空闲
        /// </summary>
        FREE = 3,
        /// <summary>
        /// 钓到鱼
        /// </summary>
        HOOK = 4,
        /// <summary>
        /// 初始化抛竿，拖拖拉拉，读条
        /// </summary>
        READY_DRAG = 5,
        /// <summary>
        /// 溜鱼
        /// </summary>
        DRAG = 6,
    }
}
