using UnityEngine;

namespace com.game.ui
{
    /// <summary>Tweens a slider's (progress bar's) value, as the HP and MP bars of the fight views move.</summary>
    public class TweenSlider : UITweener
    {
        public float from, to;

        private UIProgressBar bar => GetComponent<UIProgressBar>();

        public float value
        {
            get { UIProgressBar progressBar = bar; return progressBar != null ? progressBar.value : 0f; }
            set { UIProgressBar progressBar = bar; if (progressBar != null) progressBar.value = value; }
        }

        protected override void OnUpdate(float f, bool isFinished) => value = Lerp(from, to, f);

        /// <summary>Moves the slider on go from its value now to value over duration seconds.</summary>
        public static TweenSlider Begin(GameObject go, float duration, float value, Style style = Style.Once)
        {
            TweenSlider comp = Begin<TweenSlider>(go, duration);
            comp.from = comp.value;
            comp.to = value;
            comp.style = style;
            comp.EndNowIfNoLength();
            return comp;
        }
    }
}
