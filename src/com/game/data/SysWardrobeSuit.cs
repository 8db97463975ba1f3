/*
 * A plain config row, in which form and effect hold lists of numbers.
 */
namespace com.game.data
{
    public class SysWardrobeSuit
    {
        public uint unikey;
        public uint id;
        public uint job;
        public string name;
        public uint[] form;
        public uint[] effect;
    }
}
