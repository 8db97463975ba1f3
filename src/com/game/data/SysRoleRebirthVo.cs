/*
 * Field-only record; attr is jagged, and the other fields are unsigned scalars.
 */
namespace com.game.data
{
    public class SysRoleRebirthVo
    {
        public uint unikey;
        public uint id;
        public uint gold;
        public uint level;
        public uint[][] attr;
    }
}
