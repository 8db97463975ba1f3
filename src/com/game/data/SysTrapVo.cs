/*
 * Field-only record; data is an unparsed string, print, model_radio and collect_time are uint, and
 * recycle and show_name default to false.
 */
namespace com.game.data
{
    public class SysTrapVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int type;
        public int subType;
        public int delay;
        public int interval;
        public int range;
        public string data;
        public int res;
        public uint print;
        public bool recycle;
        public bool show_name;
        public uint model_radio;
        public uint collect_time;
    }
}
