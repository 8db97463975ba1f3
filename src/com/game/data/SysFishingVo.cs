/*
 * A plain record with no logic; model is a string and probability is an int.
 */
namespace com.game.data
{
    public class SysFishingVo
    {
        public uint unikey;
        public int type;
        public string model;
        public int probability;
    }
}
