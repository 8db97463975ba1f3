/*
 * Field-only record; probability and attr_percent are uint values with no range check here.
 */
namespace com.game.data
{
    public class SysStarCarveVo
    {
        public uint unikey;
        public uint id;
        public string quality_name;
        public uint probability;
        public uint attr_percent;
        public uint effect_id;
    }
}
