/*
 * Field-only record; attr and condition are unparsed strings, and last_time is a signed int with
 * no range check.
 */
namespace com.game.data
{
    public class SysTitleVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public string intro;
        public int res_id;
        public string border_color;
        public string attr;
        public int capacity;
        public string condition;
        public int last_time;
    }
}
