/*
 * Field-only record of four unsigned values, each 0 until assigned.
 */
namespace com.game.data
{
    public class SysSoulExchange
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint material;
    }
}
