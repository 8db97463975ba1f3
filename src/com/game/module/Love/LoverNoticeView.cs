/*
 * Shows a top-layer notice whose text is a localized format filled with the local player's love
 * state name, then fades it out and closes it. Init fills the text and hides the mask. Hide fades
 * the mask in over 1.5 seconds, hides the text, then fades the whole view out over 1 second and
 * closes it, about 2.5 seconds in all.
 */
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.module.Love;
using com.game.vo;

namespace com.game.module.Love
{
    public class LoverNoticeView : BaseView<LoverNoticeView>
    {
        public override string url
        {
            get { return "UI/Love/LoverNotice.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private UISprite mask;
        private UILabel lab_content;

        protected override void Init()
        {
            lab_content = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_content");
            lab_content.text = string.Format( LanguageManager.GetWord("LoverNoticeView_100"),Singleton<LoveMode>.Instance.GetStateName(MeVo.instance.loveState));

            mask = NGUITools.FindInChild<UISprite>(this.gameObject, "mask");
            NGUITools.SetActive(mask, false);
        }

        public void Hide()
        {
            NGUITools.SetActive(mask, true);
            TweenAlpha tween = TweenAlpha.Begin(mask.gameObject, 1.5f, 1f);
            tween.from = 0;
            // The second fade waits until the mask is fully shown, so the text disappears behind
            // it.
            EventDelegate.Add(tween.onFinished, () => {
                NGUITools.SetActive(lab_content, false);
                tween = TweenAlpha.Begin(this.gameObject, 1f, 0f);
                tween.from = 1f;
                EventDelegate.Add(tween.onFinished, () => {
                    this.CloseView();
                });
            });
        }
    }
}
