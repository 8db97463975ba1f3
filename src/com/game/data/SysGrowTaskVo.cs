/*
 * A plain record with no logic; icon is an int array, while condition and reward are stored as
 * strings.
 */
namespace com.game.data
{
    public class SysGrowTaskVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int[] icon;
        public int type;
        public int level;
        public int next;
        public string condition;
        public string reward;
        public string dec;
        public int jump_ui;
    }
}
