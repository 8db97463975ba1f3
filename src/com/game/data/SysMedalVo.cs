/*
 * Field-only record; attrs is a string, unlike the jagged attr array of SysMedal.
 */
namespace com.game.data
{
    public class SysMedalVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int image;
        public string attrs;
        public int repu;
        public int gold;
    }
}
