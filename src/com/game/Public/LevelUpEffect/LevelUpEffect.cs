/*
 * Level-up banner view loaded from an asset bundle onto the top UI layer. Once opened, it tweens
 * the "LevelUp" child in and out, and it closes itself when the fade-out ends.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.effect;
using com.game.manager;
using com.net.interfaces;
using com.game.vo;

namespace com.game.Public.LevelUpEffect
{
    public class LevelUpEffect : BaseView<LevelUpEffect>
    {
        public override string url
        {
            get { return "UI/LevelUp/LevelUp.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private TweenAlpha tween1;
        private TweenScale tween2;
        private TweenAlpha tween3;
        private GameObject img;

        protected override void Init()
        {
            img = FindChild("LevelUp");
        }

        protected override void HandleAfterOpenView()
        {
            tween1 = img.AddComponent<TweenAlpha>();
            tween1.duration = 0.3f;
            tween1.style = UITweener.Style.Once;
            tween1.method = UITweener.Method.EaseOut;
            tween1.from = 0;
            tween1.to = 1;
            tween2 = img.AddComponent<TweenScale>();
            tween2.duration = 0.3f;
            tween2.style = UITweener.Style.Once;
            tween2.method = UITweener.Method.EaseOut;
            // Over 0.3 s the image shrinks from five times its size to normal size while it fades
            // in.
            tween2.from = new Vector3(5, 5);
            tween2.to = new Vector3(1, 1);
            tween3 = img.AddComponent<TweenAlpha>();
            tween3.duration = 0.3f;
            tween3.delay = 2.5f;
            tween3.style = UITweener.Style.Once;
            tween3.method = UITweener.Method.EaseOut;
            tween3.from = 1;
            tween3.to = 0;
            // Counting from when the tweens start, the fade-out begins at 2.5 s and ends at 2.8 s.
            // This leaves the banner fully visible for about 2.2 s, and closing the view is tied
            // to this end.
            tween3.OnEnd.Add(new EventDelegate(() =>
            {
                CloseView();
            }));
        }
    }
}
