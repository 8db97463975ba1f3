/*
 * Shows a city popup for the player's new phase, using the KingWarMode.PhaseChangeInfo stored by
 * code 11. On opening it draws the phase tower through KingWarView and puts the phase name from
 * PhaseNameDic into a localized string. Clicking the mask closes the popup, and closing clears
 * PhaseChangeInfo.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.KingWar
{
    internal class KingWarPhaseUp : BaseView<KingWarPhaseUp>
    {
        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.SCALE; }
        }

        private UIWidgetContainer mask;

        protected override void Init()
        {
            mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = (GameObject go) =>
            {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            // PhaseChangeInfo must be non-null when the view opens, and its phase must be a key in
            // PhaseNameDic, or the lookup throws.
            var mData = Singleton<KingWarMode>.Instance.PhaseChangeInfo;

            Singleton<KingWarView>.Instance.setTower(FindChild("info/tower"), mData.phase);

            FindInChild<UILabel>("info/name").text = string.Format(LanguageManager.GetWord("KingWarPhaseUp_100"), Singleton<KingWarMode>.Instance.PhaseNameDic[mData.phase]); ;
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing this after closing means the next opening needs a fresh phase-change
            // message.
            Singleton<KingWarMode>.Instance.PhaseChangeInfo = null;
        }
    }
}
