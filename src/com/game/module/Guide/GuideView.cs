using System.Collections.Generic;
using com.game.module.Guide.GuideLogic;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide
{
    /// <summary>
    /// The tutorial overlay: an arrow with a tip that points at the guided widget from one side
    /// (down, up, left, right), an effect that marks a widget, and a talk panel with the
    /// triggered tutorial's words. While it is open GuideModel.IsShowGuide is true.
    /// </summary>
    public class GuideView : BaseView<GuideView>
    {
        /// <summary>Distance of the arrow from the guided widget.</summary>
        private const float ArrowOffset = 60f;

        /// <summary>Main screen buttons to slide to these local positions when a new button flies in.</summary>
        public Dictionary<GameObject, Vector3> moveButtons = new Dictionary<GameObject, Vector3>();

        private GameObject arrow;
        private UILabel labTips;
        private GameObject effect;
        private GameObject say;
        private UILabel labSay;

        private Transform guideTf;
        private Vector3 guideDir;
        private string tips;
        private Transform effectTf;
        private Vector3 effectOffset;
        private string sayText;

        public override string url
        {
            get { return "UI/Guide/GuideView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            arrow = FindChild("arrow");
            labTips = FindInChild<UILabel>("arrow/tips");
            effect = FindChild("effect");
            say = FindChild("say");
            labSay = FindInChild<UILabel>("say/content");
        }

        public void OpenDownGuide(Transform tf, string tips = "")
        {
            OpenGuide(tf, tips, new Vector3(0f, -1f, 0f));
        }

        public void OpenUpGuide(Transform tf, string tips = "")
        {
            OpenGuide(tf, tips, Vector3.up);
        }

        public void OpenLeftGuide(Transform tf, string tips = "")
        {
            OpenGuide(tf, tips, new Vector3(-1f, 0f, 0f));
        }

        public void OpenRightGuide(Transform tf, string tips = "")
        {
            OpenGuide(tf, tips, Vector3.right);
        }

        /// <summary>
        /// Points at a main screen button from below. With fly the button has just been opened:
        /// the buttons queued in moveButtons slide to their new places and the button is shown.
        /// </summary>
        public void OpenFlyButtonGuide(Transform tf, string tips, bool fly = false)
        {
            if (fly)
            {
                foreach (KeyValuePair<GameObject, Vector3> pair in moveButtons)
                {
                    TweenPosition.Begin(pair.Key, 0.3f, pair.Value);
                }
                moveButtons.Clear();
                tf.gameObject.SetActive(true);
            }
            OpenGuide(tf, tips, new Vector3(0f, -1f, 0f));
        }

        private void OpenGuide(Transform tf, string tips, Vector3 dir)
        {
            guideTf = tf;
            guideDir = dir;
            this.tips = tips;
            sayText = null;
            OpenView();
        }

        /// <summary>Opens the talk panel when the triggered tutorial has words to say.</summary>
        public void CheckOpenSayView()
        {
            com.game.data.SysGuideVo vo = GuideManager.Instance.CurrentTriggeredGuideVo;
            sayText = vo == null ? null : vo.talk;
            if (!string.IsNullOrEmpty(sayText))
            {
                guideTf = null;
                OpenView();
            }
        }

        /// <summary>The widget the arrow points at, or null while the view is closed.</summary>
        public Transform GetGuideItemTf()
        {
            return IsOpened ? guideTf : null;
        }

        public void ShowUIEffect(Transform tf, Vector3 offset)
        {
            effectTf = tf;
            effectOffset = offset;
            if (IsOpened)
            {
                PlaceEffect();
            }
            else
            {
                guideTf = null;
                sayText = null;
                OpenView();
            }
        }

        public void HideUIEffect()
        {
            effectTf = null;
            if (effect != null)
            {
                effect.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            arrow.SetActive(guideTf != null);
            if (guideTf != null)
            {
                arrow.transform.position = guideTf.position;
                arrow.transform.localPosition += guideDir * ArrowOffset;
                labTips.text = tips;
            }
            say.SetActive(!string.IsNullOrEmpty(sayText));
            labSay.text = sayText;
            PlaceEffect();
            Singleton<GuideModel>.Instance.IsShowGuide = true;
        }

        private void PlaceEffect()
        {
            effect.SetActive(effectTf != null);
            if (effectTf != null)
            {
                effect.transform.position = effectTf.position;
                effect.transform.localPosition += effectOffset;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GuideModel>.Instance.IsShowGuide = false;
        }
    }
}
