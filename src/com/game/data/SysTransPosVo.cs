/*
 * Field-only record of signed ints, a name, and a show flag that defaults to false.
 */
namespace com.game.data
{
    public class SysTransPosVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int sub_type;
        public int level;
        public string name;
        public bool show;
    }
}
