/*
 * A plain record of public uint and string fields with no logic. Each field stays zero or null
 * until something assigns it, and cost is a flat array.
 */
namespace com.game.data
{
    public class ConvoyVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public uint color;
        public uint[] cost;
        public uint fame;
        public uint gold;
        public uint model;
        public uint print;
        public uint model_radio;
        public uint hp;
        public uint hurt;
    }
}
