/*
 * Field-only record; reward and model are uint arrays that stay null until assigned.
 */
namespace com.game.data
{
    public class SysVipGiftVo
    {
        public uint unikey;
        public uint level;
        public uint[] reward;
        public uint[] model;
        public uint model_type;
    }
}
