/*
 * Battle overlay that shows the player's rift score and kill count, driven by GuildRiftMode.
 * Opening the view resets the score and the battle-end flag, and closing it clears IsStarted.
 * While it is subscribed, score updates raised by the mode refresh the label.
 */
using com.game;
using com.game.module.battle;
using com.game.module.test;
using UnityEngine;


namespace Assets.Scripts.com.game.module.GuildRift
{
	class GuildRiftFightView : BaseView<GuildRiftFightView>,BattleViewNode
	{
		private UILabel labPoint;
		protected override void Init()
		{
			labPoint = FindInChild<UILabel>("point");
		}

		protected override void HandleAfterOpenView()
		{
            Singleton<GuildRiftMode>.Instance.Score = 0;
            Singleton<GuildRiftMode>.Instance.IsBattleEnd = false;
			UpdatePoint();
		}

		protected override void HandleBeforeCloseView()
		{
			Singleton<GuildRiftMode>.Instance.IsStarted = false;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildRiftMode>.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildRiftMode>.Instance.dataUpdated -= DataUpdated;
		}

		void DataUpdated(object sender, int code)
		{
			if (code == GuildRiftMode.UPDATE_SCORE)
			{
				UpdatePoint();
			}
		}

		private void UpdatePoint()
		{
            // The localized format gets the score, the kills so far and the fixed kill cap, in
            // that order, as arguments 0, 1 and 2.
            this.labPoint.text = string.Format(LanguageManager.GetWord("GuildRiftFightView_100"), Singleton<GuildRiftMode>.Instance.Score, Singleton<GuildRiftMode>.Instance.KillNum, GuildRiftMode.MaxKillNum);
		}

		/// <summary>
		/// Opens the overlay only when the current map is the guild rift; on any other map it
		/// closes the overlay and returns false.
		/// </summary>
		public bool TryOpen(BattleView battle)
		{
			if (MapParser.Instance.IsGuildRift)
			{
				OpenView();
				return true;
			}
			CloseView();
			return false;
		}
		float lastCheck = 0;
		public override void Update()
		{
		} 
	}
}
