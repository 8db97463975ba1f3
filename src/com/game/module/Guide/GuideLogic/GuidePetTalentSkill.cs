/*
 * Points a right-side prompt at the trump skill button on the battle skill bar, but only when that
 * button's view is active. GuideModel's object is switched off while the prompt shows and switched
 * back on by the click handler, so the two calls stay paired.
 */
using com.game.module.battle;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuidePetTalentSkill : GuideBase
    {
        public override void BeginGuide()
        {
            if (!Singleton<BattleView>.Instance.skillView.btnSkillTrump.view.activeSelf)
                return;

            Singleton<GuideModel>.Instance.SetObjectActive(false);

            this.SetCurrentGuideButton(Singleton<BattleView>.Instance.skillView.btnSkillTrump.btn, this.BeforeClickTrumpTalentButton);
            Singleton<GuideView>.Instance.OpenRightGuide(this.CurrentGuideButton.transform, LanguageManager.GetWord("GuidePetTalentSkill_100"));
        }

        private void BeforeClickTrumpTalentButton()
        {
            Singleton<GuideModel>.Instance.SetObjectActive(true);
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
