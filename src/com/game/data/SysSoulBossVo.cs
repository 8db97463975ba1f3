/*
 * Field-only record of six unsigned values; drop and drop_assist are separate fields.
 */
namespace com.game.data
{
    public class SysSoulBossVo
    {
        public uint unikey;
        public uint id;
        public uint monster;
        public uint map;
        public uint drop;
        public uint drop_assist;
    }
}
