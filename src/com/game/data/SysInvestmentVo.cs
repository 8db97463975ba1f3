/*
 * A plain record with no logic. need and goods are strings, price is a two-level jagged int array,
 * and the text fields stay null until assigned.
 */
namespace com.game.data
{
    public class SysInvestmentVo
    {
        public uint unikey;
        public int id;
        public int group;
        public int order;
        public string need;
        public string goods;
        public int vip_limit;
        public int[][] price;
        public string title;
        public string remark;
        public string desc_a;
        public string desc_b;
    }
}
