/*
 * Field-only record whose shape differs from SysMedalVo; attr is a jagged uint array and next is a
 * signed int.
 */
namespace com.game.data
{
    public class SysMedal
    {
        public uint unikey;
        public string name;
        public int star;
        public int next;
        public uint[][] attr;
        public int through;
        public int icon;
        public int color;
        public int level;
        public string mini_icon;
    }
}
