/*
 * A plain record with no logic. effect_start, effect_keep and effect_end are strings, and
 * mul_language is a bool that stays false until assigned.
 */
namespace com.game.data
{
    public class SysEffectVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string effect_start;
        public string effect_keep;
        public string effect_end;
        public int skill_id;
        public int type;
        public int width;
        public int height;
        public int environ_eff_level;
        public bool mul_language;
        public int effect_type;
        public int link;
        public int frameCount;
    }
}
