/*
 * Field-only record pairing unsigned type and lvl values with the *_desc strings.
 */
namespace com.game.data
{
    public class SysPetBookVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public string type_desc;
        public uint lvl;
        public string lvl_desc;
    }
}
