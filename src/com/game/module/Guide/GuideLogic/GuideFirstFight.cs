/*
 * Shows one battle pointer chosen by the guide type. Type 100 points at the joystick; any other
 * type points at the skill button BattleView's skillView holds in _currentGuideSkillBtn.
 * GuideModel's objects are hidden when the guide starts and are shown again only from the skill
 * branch's callback.
 */
using com.game.module.test;
using com.game.module.battle;


namespace com.game.module.Guide.GuideLogic
{
    public class GuideFirstFight : GuideBase
    {
        public GuideFirstFight() {}

        public override void BeginGuide() {
            Singleton<GuideModel>.Instance.SetObjectActive(false);
            // Only the exact value 100 takes the joystick branch. No callbacks are registered
            // there, so nothing in this class closes that pointer or reactivates GuideModel's
            // objects.
            if (GuideManager.Instance.CurrentGuideType == 100)
            {
                SetCurrentGuideButton(Singleton<BattleView>.Instance.btnJoystick, null, null);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideFirstFight_100"));
            }
            else
            {
                // The Button component is fetched from _currentGuideSkillBtn at start, so that
                // field must already be set when BeginGuide runs.
                SetCurrentGuideButton(Singleton<BattleView>.Instance.skillView._currentGuideSkillBtn.GetComponent<Button>(),
                          BeforeClickMainViewRoleButton,
                          null);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,
                                                            LanguageManager.GetWord("GuideFirstFight_200"));
            }
        }

        /// <summary>
        /// Reactivates GuideModel's objects before closing the pointer, undoing the
        /// SetObjectActive(false) from BeginGuide.
        /// </summary>
        private void BeforeClickMainViewRoleButton() {
            Singleton<GuideModel>.Instance.SetObjectActive(true);
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
