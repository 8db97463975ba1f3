/*
 * A plain record with no logic; att and att_sum are strings, and charm is an int.
 */
namespace com.game.data
{
    public class SysFlowerTargetVo
    {
        public uint unikey;
        public int id;
        public string att;
        public string att_sum;
        public int charm;
    }
}
