/*
 * Pairs an effect component with the URL it retained, for later release.
 */
namespace com.game.module.effect
{
    public class TempVo
    {
        public CommonEffectControler controler;
        public string url;
    }
}
