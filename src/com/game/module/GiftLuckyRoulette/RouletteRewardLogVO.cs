/*
 * Holds one reward-log entry: player name, goods id and count.
 */
namespace com.game.module.GiftLuckyRoulette
{
    public class RouletteRewardLogVO
    {
        public string playerName;
        public uint goodsID;
        public uint num;
    }
}
