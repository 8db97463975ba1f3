/*
 * A plain config row of three integer columns beside unikey.
 */
namespace com.game.data
{
    public class SysZifuLimitVo
    {
        public uint unikey;
        public int num;
        public int attack_limit;
        public int loss_limit;
    }
}
