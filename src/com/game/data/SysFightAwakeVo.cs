/*
 * A plain record with no logic. All its numeric fields are uint, and skill, continuity_attack and
 * price are flat arrays that stay null until assigned.
 */
namespace com.game.data
{
    public class SysFightAwakeVo
    {
        public uint unikey;
        public uint id;
        public uint model;
        public uint res;
        public uint route;
        public string name;
        public uint icon;
        public uint talent_skill;
        public uint[] skill;
        public uint[] continuity_attack;
        public uint speed;
        public uint model_radio;
        public uint show_angle;
        public uint condition;
        public string condition_desc;
        public uint[] price;
    }
}
