/*
 * Supplies the shared countdown for the red packet replay sub-views. A subclass assigns countDown
 * in init, and showing the view resets cdNum to 10, refreshes the text and schedules the callback.
 * Each callback calls cd, which lowers cdNum and calls the setCdText hook. Hiding, Clear and
 * oprSuccess cancel the timer by the callback's method name.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.RedPacketReplay
{
    public class SubRedPacketReplayBaseView<T> : BaseSubView<T> where T : new()
    {
        protected vp_Timer.Callback countDown;
        protected byte cdNum = 10;
        protected UILabel bzs;

        protected override void init()
        {
            base.init();

            bzs = NGUITools.FindInChild<UILabel>(Go, "countDown");
        }

        protected override void handleAfterShow()
        {
            base.handleAfterShow();

            cdNum = 10;
            setCdText(false);

            if (countDown != null)
            {
                // The iteration count of 10 matches the start value of cdNum, so the ticks count
                // it down to 0.
                vp_Timer.In(1f, countDown, 10, null);
            }
        }

        protected override void handleBeforeHide()
        {
            base.handleBeforeHide();

            if (countDown != null)
            {
                vp_Timer.CancelAll(countDown.Method.Name);
            }
        }

        public override void Clear()
        {
            // Runs the hide cleanup first, so a cleared view leaves no timer calling into it.
            handleBeforeHide();

            base.Clear();
        }

        protected void cd()
        {
            cdNum -= 1;

            setCdText();
        }

        protected virtual void setCdText(bool read = false)
        {
        }

        /// <summary>
        /// Shows the done text before cancelling, so the countdown stops on that text.
        /// </summary>
        protected void oprSuccess()
        {
            setCdText(true);

            if (countDown != null)
            {
                vp_Timer.CancelAll(countDown.Method.Name);
            }
        }
    }
}
