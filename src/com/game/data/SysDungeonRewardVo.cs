/*
 * A plain record with no logic. Its scalar rewards are ints, while goods_reward1 to goods_reward3
 * are nested arrays.
 */
namespace com.game.data
{
    public class SysDungeonRewardVo
    {
        public uint unikey;
        public int map_id;
        public int role_exp;
        public int trump_exp;
        public int gold_reward;
        public string first_goods;
        public int first_soul;
        public int is_draw;
        /// <summary>
        /// These are three-level jagged arrays: each inner array may have its own length, and any
        /// level may be null.
        /// </summary>
        public uint[][][] goods_reward1;
        public uint[][][] goods_reward2;
        public uint[][][] goods_reward3;
        public string show;
        public string mon_info;
        public string ext_goods;
    }
}
