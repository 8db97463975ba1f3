/*
 * Field-only record mixing unsigned ids, signed arrays, bytes and bools; nothing is validated or
 * derived.
 */
namespace com.game.data
{
    public class SysMount
    {
        public uint unikey;
        public uint id;
        public uint model;
        public uint[] mount_res;
        public uint[] head_pic;
        public int[] model_ratio;
        /// <summary>
        /// type, compound_soul and resolve_soul are bytes, so each holds only 0 to 255.
        /// </summary>
        public byte type;
        public string name;
        public uint soul_id;
        public byte compound_soul;
        public byte resolve_soul;
        public uint[][] att;
        public int[] speed;
        public string bone_path;
        public string bone_path1;
        public uint[] effect;
        /// <summary>
        /// isDouble and is_wing read false until assigned.
        /// </summary>
        public bool isDouble;
        public uint price;
        public bool is_wing;
        public uint[][] fixed_att;
        public uint[] rebirth_cost;
        public uint[][] rebirth_limit;
        public int image_size;
    }
}
