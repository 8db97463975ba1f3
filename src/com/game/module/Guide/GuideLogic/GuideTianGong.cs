/*
 * Guides the player from the main screen's role button toward the practice window, then through
 * TianGongView to its selected item and trump container. After the practice window opens, a 0.3
 * second wait runs AfterOpenPracticeView. The TianGong steps start from AfterClickTiangongButton,
 * which is public so it can be called from outside this class. Each step closes the arrow before
 * pointing at the next target.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Module;
using com.game.module.PrimordialSpirit;
using com.game.module.tiangong;
using com.game.module.tiangong.view;

namespace com.game.module.Guide.GuideLogic
{
    /// <summary>
    /// Starts at the main screen's role button, then waits for the practice window to open.
    /// </summary>
    public class GuideTianGong : GuideBase
    {
        public GuideTianGong()
		{
		}
        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<com.game.module.main.MainBottomRightView>.Instance.btnRole, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<PracticeMainView>.Instance.AfterOpenGuideDelegate = delegate
            {
                //等待开屏动画完成再点按钮
                vp_Timer.In(0.3f, AfterOpenPracticeView);
            };
        }

        private void AfterOpenPracticeView()
        {
        }

        /// <summary>
        /// Registers AfterOpenTiangongView on TianGongView, so the next arrow appears once that
        /// view reports it has opened.
        /// </summary>
        public void AfterClickTiangongButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TianGongView>.Instance.AfterOpenGuideDelegate = AfterOpenTiangongView;
        }

        public void AfterOpenTiangongView()
        {
            TianGongItem item = Singleton<TianGongView>.Instance.currSelectItem;
            // With no selected item, no arrow is shown. The same holds for a null trump container
            // below.
            if (item != null)
            {
                SetCurrentGuideButton(item.trumpItem, BeforeClickTiangongButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_300"));
            }
            
        }

        private void BeforeClickTiangongButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            TrumpContainer container = Singleton<TianGongView>.Instance.trumpItem;
            if (container != null)
            {
                SetCurrentGuideButton(container, BeforeClickTrumpItem);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_400"));
            }
        }

        private void BeforeClickTrumpItem()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
