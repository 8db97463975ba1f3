namespace Assets.Scripts.com.game.module.KingWar
{
    public enum KingWarState:byte
    {
        /// <summary>
        /// none is 1, so the default of 0 has no name.
        /// </summary>
        none = 1,//初始状态

        ranking=2,//海选开启中
        rankingEnd=3,//海选已结束

        finals=4,//决赛开始
        finalsEnd=5//决赛已结束（此时隔天在跨服时为领奖状态）
    }
}
