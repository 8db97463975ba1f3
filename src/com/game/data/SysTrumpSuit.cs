/*
 * Field-only record; contents and intro are unparsed strings, and effect_skill is a signed int.
 */
namespace com.game.data
{
    public class SysTrumpSuit
    {
        public uint unikey;
        public string name;
        public int icon;
        public string intro;
        public int type;
        public string contents;
        public int effect_skill;
    }
}
