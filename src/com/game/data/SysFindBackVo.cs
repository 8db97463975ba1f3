/*
 * A plain record holding an id, a name and a type, with no logic.
 */
namespace com.game.data
{
    public class SysFindBackVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint type;
    }
}
