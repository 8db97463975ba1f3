/*
 * A plain record with no logic; data_1 to data_3, goods and help are strings that stay null until
 * assigned.
 */
namespace com.game.data
{
    public class SysDungeonHelpVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string target;
        public int time;
        public string data_1;
        public string data_2;
        public string data_3;
        public string goods;
        public string help;
        public int dun_type;
    }
}
