/*
 * Starts the auction guide only by asking the guide view to check and open its dialogue view.
 */
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.utils;
namespace com.game.module.Guide.GuideLogic
{
    public class GuideAuction:GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<GuideView>.Instance.CheckOpenSayView();
        }
    }
}
