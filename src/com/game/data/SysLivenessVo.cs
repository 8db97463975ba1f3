/*
 * Two-field record holding an unsigned unikey and a reward string, with no logic.
 */
namespace com.game.data
{
    public class SysLivenessVo
    {
        public uint unikey;
        public string reward;
    }
}
