/*
 * A config table row of plain public fields, with no behaviour.
 */
namespace com.game.data
{
    public class SysVipMallLimitVo
    {
        public uint unikey;
        public string pos1;
        public string pos2;
        public string pos3;
        public string alternate;
    }
}
