/*
 * Builds confirmation dialogs. Each public method creates a fresh view, picks which buttons it
 * shows and with which callbacks, and passes everything through Open. Open records the view in
 * CurrentConfirmView and calls its Show. The forms differ only in the view type and in the cancel
 * and close flags, so callers choose behaviour by choosing the method, not by arguments.
 */
using com.game.module.test;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// Opens the alerts. cmd names the prompt; the "2" forms open a ConfirmView2, whose tick box
    /// lets the player skip that prompt from then on (OK then runs at once). An empty label shows
    /// the default word for OK or Cancel. Each call returns the alert it opened.
    /// </summary>
    public class ConfirmMgr : Singleton<ConfirmMgr>
    {
        /// <summary>
        /// These are const because they serve as default parameter values below, which C# requires
        /// to be compile-time constants.
        /// </summary>
        public const string OK = ConfirmCommands.OK;
        public const string OK_CANCEL = ConfirmCommands.OK_CANCEL;
        public const string SELECT_ONE = ConfirmCommands.SELECT_ONE;

        /// <summary>
        /// The alert opened last.
        /// </summary>
        public ConfirmView CurrentConfirmView;

        /// <summary>
        /// CurrentConfirmView is assigned before Show runs, so it already names the new view during
        /// Show and stays replaced even if Show throws. A second open overwrites it without closing
        /// the first.
        /// </summary>
        private ConfirmView Open(ConfirmView view, string tips, string cmd, ClickCallback ok, string okLabel, bool showCancel, ClickCallback cancel, string cancelLabel, bool showClose, ClickCallback close, NGUIText.Alignment alignment = NGUIText.Alignment.Automatic)
        {
            CurrentConfirmView = view;
            view.Show(tips, cmd, ok, okLabel, showCancel, cancel, cancelLabel, showClose, close, alignment);
            return view;
        }

        public ConfirmView ShowOkAlert(string tips, string cmd = OK, ClickCallback okCallback = null, string okLabel = "")
        {
            return Open(new ConfirmView(), tips, cmd, okCallback, okLabel, false, null, null, false, null);
        }

        /// <summary>
        /// Same as ShowOkAlert, but with the close button shown and no close callback passed.
        /// </summary>
        public ConfirmView ShowOkAlertClose(string tips, string cmd = OK, ClickCallback okCallback = null, string okLabel = "")
        {
            return Open(new ConfirmView(), tips, cmd, okCallback, okLabel, false, null, null, true, null);
        }

        public ConfirmView ShowOkAlertClose2(string tips, string cmd = OK, ClickCallback okCallback = null, string okLabel = "")
        {
            return Open(new ConfirmView2(), tips, cmd, okCallback, okLabel, false, null, null, true, null);
        }

        /// <summary>
        /// The only form that takes a text alignment. It passes null labels and no cancel callback,
        /// so Cancel is shown with no callback of the caller's attached.
        /// </summary>
        public ConfirmView ShowOkCancelAlert(string tips, string cmd = OK_CANCEL, ClickCallback okCallback = null, NGUIText.Alignment alignment = NGUIText.Alignment.Automatic)
        {
            return Open(new ConfirmView(), tips, cmd, okCallback, null, true, null, null, false, null, alignment);
        }

        public ConfirmView ShowOkCancelAlert2(string tips, string cmd = OK_CANCEL, ClickCallback okCallback = null)
        {
            return Open(new ConfirmView2(), tips, cmd, okCallback, null, true, null, null, false, null);
        }

        public ConfirmView ShowCommonAlert(string tips, string cmd = OK_CANCEL, ClickCallback okCallback = null, string okLabel = "", ClickCallback cancelCallback = null, string cancelLabel = "")
        {
            return Open(new ConfirmView(), tips, cmd, okCallback, okLabel, true, cancelCallback, cancelLabel, false, null);
        }

        public ConfirmView ShowCommonAlert2(string tips, string cmd = OK_CANCEL, ClickCallback okCallback = null, string okLabel = "", ClickCallback cancelCallback = null, string cancelLabel = "", ClickCallback closeCallback = null)
        {
            // The close button shows only when closeCallback is given: passing one sets showClose
            // true, and null leaves it hidden.
            return Open(new ConfirmView2(), tips, cmd, okCallback, okLabel, true, cancelCallback, cancelLabel, closeCallback != null, closeCallback);
        }

        public ConfirmView ShowSelectOneAlert(string tips, string cmd = SELECT_ONE, ClickCallback okCallback = null, string okLabel = "", ClickCallback cancelCallback = null, string cancelLabel = "")
        {
            // Shows both buttons and the close button, with no close callback.
            return Open(new ConfirmView(), tips, cmd, okCallback, okLabel, true, cancelCallback, cancelLabel, true, null);
        }

        public ConfirmView ShowSelectOneAlert2(string tips, string cmd = SELECT_ONE, ClickCallback okCallback = null, string okLabel = "", ClickCallback cancelCallback = null, string cancelLabel = "")
        {
            return Open(new ConfirmView2(), tips, cmd, okCallback, okLabel, true, cancelCallback, cancelLabel, true, null);
        }
    }
}
