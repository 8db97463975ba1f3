/*
 * Shows the whole seconds left until an end time fixed on opening, and closes itself when none
 * remain.
 */
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Love
{
    /// <summary>Counts the seconds given down on the screen and closes at zero.</summary>
    public class CountDownView : BaseView<CountDownView>
    {
        private UILabel labTime;
        private float endTime;

        public override string url
        {
            get { return "UI/Love/CountDownView.assetbundle"; }
        }

        protected override void Init()
        {
            labTime = FindInChild<UILabel>("time");
        }

        public void OpenView(int seconds)
        {
            endTime = Time.time + seconds;
            OpenView();
        }

        public override void Update()
        {
            // Rounded up, so 2.3 seconds left shows 3, and the view closes only once the end time
            // is reached.
            int left = Mathf.CeilToInt(endTime - Time.time);
            if (left <= 0)
            {
                CloseView();
                return;
            }
            labTime.text = left.ToString();
        }
    }
}
