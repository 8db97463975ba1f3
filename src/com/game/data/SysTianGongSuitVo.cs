/*
 * Field-only record with the same field set as SysPowerSuit, declared as a separate type.
 */
namespace com.game.data
{
    public class SysTianGongSuitVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string group;
        public string effect;
        public int fight_point;
    }
}
