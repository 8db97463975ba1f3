/*
 * Shows a stage-target description panel together with a UI effect, then fades it out and closes
 * it. showTargetView stores the text, opens the view and starts the effect. The label is filled
 * once the view has opened. The effect's callback fades the panel to transparent over 0.3 seconds
 * and closes it when the fade finishes.
 */
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.CopyTarget
{
    public class CopyTargetView : BaseView<CopyTargetView>
    {
        private UILabel lblCopyTargetDescription;   // 副本目标描述

        private string _description;

        public override string url
		{
            get { return "UI/CopyTarget/CopyTargetDescView.assetbundle"; }
		}

	    protected override void Init()
	    {
            lblCopyTargetDescription = FindInChild<UILabel>("copy_target_description");
	        // Moves the panel 50 units below its prefab position.
	        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 50);
	    }

	    public void setDescription(string description)
        {
            _description = description;
        }

        protected override void HandleAfterOpenView()
        {
            // Alpha is reset to 1 because the closing fade leaves the panel at 0, and a reopened
            // panel would otherwise stay invisible.
            lblCopyTargetDescription.text = _description;
            gameObject.GetComponent<UIPanel>().alpha = 1;
        }

        public void showTargetView(string type, string desc)
        {
            setDescription(desc);
            OpenView();
            EffectMgr.Instance.CreateUIEffect(type, Vector3.zero, Singleton<CopyTargetView>.Instance.copyTargetDescPlayedCallback);
        }

        public void copyTargetDescPlayedCallback()
        {
            TweenAlpha alpha = TweenAlpha.Begin(gameObject, 0.3f, 0);
            EventDelegate.Add(alpha.onFinished, new EventDelegate.Callback(() =>
            {
                Singleton<CopyTargetView>.Instance.CloseView();
            }));
        }
	}
}
