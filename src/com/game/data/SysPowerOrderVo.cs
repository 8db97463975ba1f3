/*
 * Field-only record; order, reward and desc are unparsed strings.
 */
namespace com.game.data
{
    public class SysPowerOrderVo
    {
        public uint unikey;
        public int id;
        public string order;
        public string reward;
        public string desc;
    }
}
