/*
 * A plain record with no logic; parentId is an int, and list, icon, anim and allstars are strings.
 */
namespace com.game.data
{
    public class SysDungeonTreeVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int parentId;
        public string list;
        public string name;
        public string icon;
        public string anim;
        public string remark;
        public string allstars;
    }
}
