using com.game.module.test;

namespace com.game.module.GameSetting
{
    /// <summary>
    /// The screen over a change of map phase: its mask fades in (type 1, covering the old phase)
    /// or out (type 2, uncovering the new one) over the given seconds, then the callback runs.
    /// </summary>
    public class GameSettingView : BaseView<GameSettingView>
    {
        private UISprite mask;

        public override string url
        {
            get { return "UI/GameSetting/GameSettingView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            mask = FindInChild<UISprite>("mask");
        }

        public static void ShowChangePhaseEffect(ChangePhaseSceneCallback callback, int type, float time)
        {
            GameSettingView view = Singleton<GameSettingView>.Instance;
            view.OpenView();
            if (view.mask != null)
            {
                view.mask.alpha = type == 1 ? 0f : 1f;
                TweenAlpha.Begin(view.mask.gameObject, time, type == 1 ? 1f : 0f);
            }
            vp_Timer.In(time, () => callback());
        }
    }
}
