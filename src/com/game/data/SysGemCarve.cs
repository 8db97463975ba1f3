/*
 * A plain record holding an id and a flat uint array goods, with no logic.
 */
namespace com.game.data
{
    public class SysGemCarve
    {
        public uint unikey;
        public uint id;
        public uint[] goods;
    }
}
