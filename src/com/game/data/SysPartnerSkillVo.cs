/*
 * Field-only record; goods is a jagged uint array, while the other numbers are signed.
 */
namespace com.game.data
{
    public class SysPartnerSkillVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int skill;
        public int qinmi;
        public uint[][] goods;
    }
}
