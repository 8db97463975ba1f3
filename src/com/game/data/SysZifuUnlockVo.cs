/*
 * A plain config row in which reward and prompt stay raw strings.
 */
namespace com.game.data
{
    public class SysZifuUnlockVo
    {
        public uint unikey;
        public int order;
        public int type;
        public int value;
        public string reward;
        public string prompt;
    }
}
