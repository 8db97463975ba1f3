/*
 * Field-only record of signed ints and a name; this class does not enforce buy_max.
 */
namespace com.game.data
{
    public class SysSeedMallVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public int money;
        public int price;
        public int buy_max;
        public int queue;
    }
}
