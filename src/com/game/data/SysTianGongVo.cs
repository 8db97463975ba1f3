/*
 * Field-only record of a signed id and lvl plus a name.
 */
namespace com.game.data
{
    public class SysTianGongVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int lvl;
    }
}
