namespace Com.Game.Module.TrumpFight
{
    /// <summary>
    /// 五灵之战目前处于状态
    /// </summary>
    internal enum FightState
    {
        /// <summary>
        /// Internal; noBattle is 0, so it is the default.
        /// </summary>
        noBattle=0,//无战斗
        battle=1,//战斗中
        win=2,//胜利
        draw=3,//平局
        fail=4//失败
    }
}
