/*
 * Guides the player to the battle view's half-entrust button. Guide model objects are hidden while
 * the highlight is shown, and the click callback shows them again and closes the guide view,
 * undoing BeginGuide's first step.
 */
using com.game.module.test;
using com.game.module.battle;
using com.game.utils;
using com.game.vo;
namespace com.game.module.Guide.GuideLogic
{
    public class GuideAutoFight : GuideBase
    {

        public override void BeginGuide()
        {
            Singleton<GuideModel>.Instance.SetObjectActive(false);
            SetCurrentGuideButton(Singleton<BattleView>.Instance.HalfEntrustBtn, BeforeClickAutoFightButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideAutoFight_100"));
        }
        private void BeforeClickAutoFightButton()
        {
            Singleton<GuideModel>.Instance.SetObjectActive(true);
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
