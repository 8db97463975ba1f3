/*
 * Field-only record of unsigned numbers plus a name string; nothing is computed here.
 */
namespace com.game.data
{
    public class SysMedicinePurifyVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint exp;
        public uint addition;
        public uint goods;
        public uint gold;
    }
}
