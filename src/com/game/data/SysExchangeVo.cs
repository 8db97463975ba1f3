/*
 * A plain record with no logic; rewarditemid, higheritemid and needs are all kept as strings.
 */
namespace com.game.data
{
    public class SysExchangeVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string rewarditemid;
        public string higheritemid;
        public string needs;
        public int limit;
    }
}
