/*
 * Leads the player from the VIP button on the main view to VIPView's get button, continuing when
 * VIPView runs its updateCallback; the last click just closes the hint.
 */
using Assets.Scripts.com.game.module.VIP;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideVipReward : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenVip();
        }

        private void GuideOpenVip()
        {
            SetCurrentGuideButton(MainTopLeftView.Instance.btn_vip, BeforeClickMainViewVipButton);
            GuideView.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideVipReward_100"));
        }

        private void BeforeClickMainViewVipButton()
        {
            GuideView.Instance.CloseView();
            VIPView.Instance.updateCallback = AfterOpenVipView;
        }

        private void AfterOpenVipView()
        {
            // Unlike the first step, this registration passes null and false for the two further
            // parameters of SetCurrentGuideButton.
            SetCurrentGuideButton(VIPView.Instance.btnGet, BeforeClickGetItem, null, false);
            GuideView.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideVipReward_200"));
        }

        private void BeforeClickGetItem()
        {
            GuideView.Instance.CloseView();
        }
    }
}
