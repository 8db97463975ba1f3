/*
 * Field-only record; param is an unparsed string, and type, sub_type, price and use_type are
 * signed ints with no range check.
 */
namespace com.game.data
{
    public class SysRuinItemVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public string icon;
        public string desc;
        public string pop_prompt;
        public int type;
        public int sub_type;
        public string param;
        public int price;
        public int use_type;
    }
}
