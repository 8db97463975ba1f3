/*
 * Field-only record of three unsigned values, each 0 until assigned.
 */
namespace com.game.data
{
    public class SysLuckyExpVo
    {
        public uint unikey;
        public uint id;
        public uint exp;
    }
}
