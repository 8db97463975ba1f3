using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    /// <summary>
    /// One tutorial. BeginGuide starts it; each step hooks the widget it points at
    /// (CurrentGuideButton) so that a tap on it runs the step's callbacks and leads to the next
    /// step.
    /// </summary>
    public class GuideBase
    {
        /// <summary>The button or toggle the current step points at.</summary>
        public UIWidgetContainer CurrentGuideButton;
        private readonly Dictionary<EventDelegate.Callback, EventDelegate> toggleDelegates = new Dictionary<EventDelegate.Callback, EventDelegate>();

        public virtual void BeginGuide()
        {
        }

        /// <summary>Starts the tutorial of the given id at once.</summary>
        public static void TriggerGuideForTest(int type)
        {
            GuideManager.Instance.CurrentGuideType = type;
            GuideManager.Instance.GetGuideLogic(type).BeginGuide();
        }

        /// <summary>
        /// Points the step at btn: its next tap runs before, then the button's own handler, then
        /// after. With once (the default) the hook is taken off by that tap; otherwise it stays for
        /// later taps too.
        /// </summary>
        protected void SetCurrentGuideButton(UIWidgetContainer btn, UIWidgetContainer.GuideDelegate before = null, UIWidgetContainer.GuideDelegate after = null, bool once = true)
        {
            CurrentGuideButton = btn;
            UIWidgetContainer.VoidDelegate original = btn.onClick;
            UIWidgetContainer.VoidDelegate hook = null;
            hook = delegate(GameObject go)
            {
                if (once && btn.onClick == hook)
                {
                    btn.onClick = original;
                }
                if (before != null)
                {
                    before();
                }
                if (original != null)
                {
                    original(go);
                }
                if (after != null)
                {
                    after();
                }
            };
            btn.onClick = hook;
        }

        /// <summary>Points the step at a toggle; callback runs on its changes until RemoveToggleDelegate.</summary>
        protected void SetCurrentGuideToggle(UIToggle toggle, EventDelegate.Callback callback)
        {
            CurrentGuideButton = toggle;
            RemoveToggleDelegate(toggle, callback);
            toggleDelegates[callback] = EventDelegate.Add(toggle.onChange, callback);
        }

        protected void RemoveToggleDelegate(UIToggle toggle, EventDelegate.Callback callback)
        {
            EventDelegate ev;
            if (toggleDelegates.TryGetValue(callback, out ev))
            {
                toggle.onChange.Remove(ev);
                toggleDelegates.Remove(callback);
            }
        }
    }
}
