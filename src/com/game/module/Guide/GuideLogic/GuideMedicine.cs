/*
 * Leads the player through prompts that go from hiding MainTopGongNengView to the head button,
 * then the medicine button, then the absorb button in MedicineView. Each step registers a handler
 * with SetCurrentGuideButton, and that handler closes the current prompt and sets up the next one.
 * The next step is reached directly, after a short timer, or through the view's
 * AfterOpenGuideDelegate hook, so the steps only work in this order.
 */
using com.game.module.Alchemy.Medicine;
using com.game.module.main;
using com.game.module.test;

using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideMedicine : GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<MainTopGongNengView>.Instance.ShowView(false);
            this.SetCurrentGuideButton(Singleton<MainTopLeftView>.Instance.btn_head, this.BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Waits 0.1 seconds after the head click before checking the medicine button. If the
            // button is still inactive then, the guide stops here without a prompt.
            vp_Timer.In(0.1f, delegate
            {
                if (Singleton<MainTopGongNengView>.Instance.btn_medicine.gameObject.activeInHierarchy)
                {
                    this.SetCurrentGuideButton(Singleton<MainTopGongNengView>.Instance.btn_medicine, this.BeforeClickMedicineButton);
                    Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
                }
            });
        }

        private void BeforeClickMedicineButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<MedicineView>.Instance.AfterOpenGuideDelegate = this.AfterOpenMedicineView;
        }

        private void AfterOpenMedicineView()
        {
            // Guides to the absorb button only when the label holds the "MedicineView_700" text.
            // Otherwise the guide ends once the view opens.
            if (Singleton<MedicineView>.Instance.lab_absorb.text == LanguageManager.GetWord("MedicineView_700"))
            {
                this.SetCurrentGuideButton(Singleton<MedicineView>.Instance.btn_absorb, this.BeforeClickAbsorbButton);
                Singleton<GuideView>.Instance.OpenDownGuide(this.CurrentGuideButton.transform);
            }
        }

        private void BeforeClickAbsorbButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
