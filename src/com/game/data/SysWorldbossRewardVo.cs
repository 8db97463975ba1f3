/*
 * A plain config row whose reward column stays an unparsed string.
 */
namespace com.game.data
{
    public class SysWorldbossRewardVo
    {
        public uint unikey;
        public int id;
        public string reward;
    }
}
