/*
 * Shows the player's cross-team duel statistics, read from CrossTeamDuelMode.statResult when the
 * view opens and formatted into one localized text.
 */
using System;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.CrossTeamDuel
{
	class CrossTeamDuelStatResultView : BaseView<CrossTeamDuelStatResultView>
	{
		UILabel labDesc;

		public override string url { get { return "UI/CrossTeamDuel/CrossTeamDuelStatResultView.assetbundle"; } }

		public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

		public override bool isDestroy { get { return true; } }

		public override ViewType viewType { get { return ViewType.CityView; } }

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = o => CloseView();
			labDesc = FindInChild<UILabel>("desc");
		}

		protected override void HandleAfterOpenView()
		{
			var msg = Singleton<CrossTeamDuelMode>.Instance.statResult;
			// If no result has arrived yet, the label keeps whatever text it already had.
			if (msg == null)
				return;
			// The arguments fill the format placeholders in this order: total, wins, kills,
			// deaths, reward.
			labDesc.text = String.Format(LanguageManager.GetWord("CrossTeamDuelStatResultView_100"), msg.totalTimes, msg.winTimes, msg.killTimes, msg.dieTimes, msg.reward);
		}
	}
}
