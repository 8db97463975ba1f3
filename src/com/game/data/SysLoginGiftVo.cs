/*
 * Field-only record; reward is jagged, so its rows may differ in length.
 */
namespace com.game.data
{
    public class SysLoginGiftVo
    {
        public uint unikey;
        public uint id;
        public uint[][] reward;
        public uint[] model;
        public uint model_type;
    }
}
