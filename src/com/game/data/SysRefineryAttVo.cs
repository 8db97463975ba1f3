/*
 * Field-only record pairing a signed id with a refinery string.
 */
namespace com.game.data
{
    public class SysRefineryAttVo
    {
        public uint unikey;
        public int id;
        public string refinery;
    }
}
