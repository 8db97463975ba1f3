namespace com.game.module.JobDuel
{
    /// <summary>
    /// Backed by byte, so values must stay within 0 to 255. The listed values follow one duel's
    /// ranking and finals phases in order.
    /// </summary>
    public enum JobDuelState:byte
    {
        none = 0, //什么都不是
        ranking = 1, //个人战
        rankingEnd = 2,//个人战结束
        finalsShow = 3, //淘汰赛或者三甲赛Show
        finalsBet = 4, //淘汰赛或者三甲赛Bet
        finalsCallIn = 5, //淘汰赛或者三甲赛登场
        finalsing = 6, //淘汰赛或则三甲赛开始
        finalsEnd =7, //淘汰赛或者三甲赛结束
        // Names the callers use: before the duel, the end of the ranking (popularity) phase, the end.
        rest = none, POPULARITY = rankingEnd, end = finalsEnd,
    }
}
