/*
 * Field-only record; start_time and end_time are strings that this class never turns into times.
 */
namespace com.game.data
{
    public class SysSoulChest
    {
        public uint unikey;
        public int id;
        public string start_time;
        public string end_time;
        public string special;
        public int week_hot;
        public string today_hot;
    }
}
