/*
 * A plain record with no logic; grow_cost is an int array that stays null until assigned.
 */
namespace com.game.data
{
    public class SysEquipmentGrowVo
    {
        public uint unikey;
        public int lvl;
        public int[] grow_cost;
        public int lvl_up_cost;
        public int grow_limit;
    }
}
