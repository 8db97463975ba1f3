/*
 * Field-only record; all numbers are uint, so subtracting below zero wraps unless checked.
 */
namespace com.game.data
{
    public class SysLoveBabyRrainVo
    {
        public uint unikey;
        public uint id;
        public uint type;
        public uint price;
        public uint exp;
        public uint[] reward;
    }
}
