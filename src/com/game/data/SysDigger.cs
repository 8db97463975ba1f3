/*
 * A plain record with no logic; show is a flat uint array that stays null until assigned.
 */
namespace com.game.data
{
    public class SysDigger
    {
        public uint unikey;
        public uint type;
        public uint lvl;
        public uint[] show;
    }
}
