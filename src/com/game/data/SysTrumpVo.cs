/*
 * Field-only record mixing signed and unsigned ints, bytes, a ushort and nested arrays; nothing is
 * validated or computed.
 */
namespace com.game.data
{
    public class SysTrumpVo
    {
        public uint unikey;
        public uint id;
        public int model;
        public int trump_res;
        public string name;
        public int talent_skill;
        public int icon;
        /// <summary>
        /// title and type are bytes limited to 0 to 255, and call_lvl is a ushort limited to 65535.
        /// </summary>
        public byte title;
        public ushort call_lvl;
        public string desc;
        public byte type;
        public int soul_id;
        public int[] compound_soul;
        /// <summary>
        /// evolve, advance_needs and advance nest three array levels, and any of them may be null.
        /// </summary>
        public uint[][][] evolve;
        public string evolve_desc;
        public string normal_skill;
        public int speed;
        public string hp;
        public string hurt_p;
        public string hurt_m;
        public uint[][][] advance_needs;
        public uint[][][] advance;
        public uint reborn_cost;
        public uint[] reborn_skill;
        public int model_radio;
        public int show_angle;
        public int image_size;
    }
}
