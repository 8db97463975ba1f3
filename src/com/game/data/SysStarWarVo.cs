/*
 * Field-only record; id is a byte, target is a signed array and reward is jagged.
 */
namespace com.game.data
{
    public class SysStarWarVo
    {
        public uint unikey;
        public byte id;
        public string name;
        public int type;
        public int[] target;
        public uint[][] reward;
    }
}
