/*
 * Field-only record; money is signed, while diam and gold are uint arrays.
 */
namespace com.game.data
{
    public class SysPriceVo
    {
        public uint unikey;
        public int money;
        public uint[] diam;
        public uint[] gold;
    }
}
