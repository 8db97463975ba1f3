/*
 * Shows a short top-layer banner holding a title name or any text: the text is stored before
 * opening and written to the label once the view is open, while three tweens fade and shrink it
 * in, then fade it out and close the view.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouKillAlert : BaseView<PVPLuanDouKillAlert>
    {
        public override string url
        {
            get { return "UI/PVPLuanDou/KillAlert.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private UILabel lab_title;

        TweenAlpha tween1;
        TweenScale tween2;
        TweenAlpha tween3;

        string content;

        public override void CloseView()
        {
            base.CloseView();
        }
        protected override void Init()
        {
            lab_title = FindInChild<UILabel>("lab_title");
            // Fade-in and scale-down run together over 0.3 s, the banner dropping from five times
            // its size to normal.
            tween1 = this.gameObject.AddComponent<TweenAlpha>();
            tween1.duration = 0.3f;
            tween1.style = UITweener.Style.Once;
            tween1.method = UITweener.Method.EaseOut;
            tween1.from = 0;
            tween1.to = 1;

            tween2 = this.gameObject.AddComponent<TweenScale>();
            tween2.duration = 0.3f;
            tween2.style = UITweener.Style.Once;
            tween2.method = UITweener.Method.EaseOut;
            tween2.from = new Vector3(5, 5);
            tween2.to = new Vector3(1, 1);

            // The fade-out waits 2.5 s, so the banner stays about 2.8 s in all before its end
            // callback closes the view.
            tween3 = this.gameObject.AddComponent<TweenAlpha>();
            tween3.duration = 0.3f;
            tween3.delay = 2.5f;
            tween3.style = UITweener.Style.Once;
            tween3.method = UITweener.Method.EaseOut;
            tween3.from = 1;
            tween3.to = 0;
            tween3.OnEnd.Add(new EventDelegate(delegate () { this.CloseView(); }));
        }
        protected override void HandleAfterOpenView()
        {
            lab_title.text = this.content;
        }

        public void OpenView(int title)
        {
            // Looks up the title row by id and shows its name followed by a full-width exclamation
            // mark.
            SysTitleVo vo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)title);
            content = vo.name + "！";
            base.OpenView();
        }
        public void OpenView(string content)
        {
            this.content = content;
            base.OpenView();
        }
    }
}
