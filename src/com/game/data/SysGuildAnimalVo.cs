/*
 * A plain record with no logic; bless, contribut and exp_add are flat arrays, and cost is a
 * two-level jagged array.
 */
namespace com.game.data
{
    public class SysGuildAnimalVo
    {
        public uint unikey;
        public uint lvl;
        public uint[] bless;
        public uint[] contribut;
        public uint[] exp_add;
        public uint[][] cost;
        public uint exp;
        public uint mount_id;
        public uint mount_stage;
        public uint model_radio;
    }
}
