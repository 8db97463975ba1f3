/*
 * A plain record holding a single int ratio, with no logic.
 */
namespace com.game.data
{
    public class SysJobDamageRatioVo
    {
        public uint unikey;
        public int ratio;
    }
}
