/*
 * A plain record with no logic; condition, guide_describe and talk are strings that stay null
 * until assigned.
 */
namespace com.game.data
{
    public class SysGuideVo
    {
        public uint unikey;
        public int guideID;
        public int trigger_type;
        public string condition;
        public int guide_type;
        public string guide_describe;
        public string talk;
    }
}
