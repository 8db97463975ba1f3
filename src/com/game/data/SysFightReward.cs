/*
 * A plain record with no logic, holding three int rewards and a goods_reward string.
 */
namespace com.game.data
{
    public class SysFightReward
    {
        public uint unikey;
        public int diam_reward;
        public int gold_reward;
        public int arena_reward;
        public string goods_reward;
    }
}
