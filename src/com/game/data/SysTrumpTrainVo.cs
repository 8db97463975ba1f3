/*
 * Field-only record; hp, damage, elem_dmg, elem_def and final are uint scalars, each beside a
 * *_add uint array, and nothing here combines them or checks their lengths.
 */
namespace com.game.data
{
    public class SysTrumpTrainVo
    {
        public uint unikey;
        public uint lvl;
        public uint hp;
        public uint damage;
        public uint elem_dmg;
        public uint elem_def;
        public uint final;
        public uint[] cost;
        public uint[] upgrade;
        public uint[] upgrade_attr;
        public uint[] hp_add;
        public uint[] damage_add;
        public uint[] elem_dmg_add;
        public uint[] elem_def_add;
        public uint[] final_add;
    }
}
