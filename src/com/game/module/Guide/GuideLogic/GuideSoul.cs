/*
 * Guides the player from the role view's soul tab to the soul window's get button, then onto the
 * first soul in the bag. The last step subscribes to that soul button's press and to its drag-drop
 * end. It hides the guide overlay while the soul is held, then unsubscribes and shows the overlay
 * again on release or drop.
 */
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Soul;
using Com.Game.Module;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideSoul : GuideBase
    {
        private Button  btn;
        private SoulDragDropItem sddi;

        public GuideSoul()
        {
        }

        public override void BeginGuide()
        {
            // If the soul tab is already selected, the toggle step is skipped and the next step
            // runs at once.
            if (Singleton<RoleView>.Instance.curTab != Singleton<RoleView>.Instance.ckb_soul)
            {
                SetCurrentGuideToggle(Singleton<RoleView>.Instance.ckb_soul, AfterClickSoulTog);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
            }
            else
            {
                AfterClickSoulTog();
            }
        }

        private void AfterClickSoulTog()
        {
           
            Singleton<GuideView>.Instance.CloseView();
            // The toggle callback is removed here so that later tab changes do not rerun this
            // step. A 0.2 second wait follows before the get button is pointed at.
            RemoveToggleDelegate(Singleton<RoleView>.Instance.ckb_soul, AfterClickSoulTog);

            vp_Timer.In(0.2f, delegate
            {
                SetCurrentGuideButton(Singleton<SoulView>.Instance.btnGet, BeforeClickGoButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
            });
        }

        private void BeforeClickGoButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<SoulView>.Instance.GuideFunc = SoulBagUpdate;
        }

        private void SoulBagUpdate()
        {
            // If the bag has no first soul, no arrow is shown.
            btn = Singleton<SoulView>.Instance.GetBagFirstSoul();
            if (btn != null)
            {
                btn.onPress += OnSoulPress;
                sddi = btn.GetComponent<SoulDragDropItem>();
                if (sddi != null)
                {
                    sddi.onDragSoulEnd+=onSoulDragEnd;
                }
               
                SetCurrentGuideButton(btn);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
            }
        }

        private void OnSoulPress(GameObject go,bool state)
        {
            if (state)
            {
                // On press the arrow is closed and GuideView's after-open hook is set to
                // deactivate its object. clearEvent activates that object again.
                Singleton<GuideView>.Instance.AfterOpenGuideDelegate = delegate
                {
                    Singleton<GuideView>.Instance.gameObject.SetActive(false);
                };
                Singleton<GuideView>.Instance.CloseView();
            }
            else
            {
                clearEvent();
            }
        }

        private void onSoulDragEnd(GameObject go)
        {
            clearEvent();
        }

        private void clearEvent()
        {
            // Release and drag end both call this. Each handler is removed only while its
            // reference is still set, and the reference is then cleared.
            if (sddi != null)
            {
                sddi.onDragSoulEnd -= onSoulDragEnd;
                sddi = null;
            }

            if(btn != null)
            {
                btn.onPress -= OnSoulPress;
                btn = null;
            }
            
            Singleton<GuideView>.Instance.gameObject.SetActive(true);
        }


        private void end()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}
