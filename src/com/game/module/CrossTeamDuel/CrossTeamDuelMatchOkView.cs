/*
 * Fills the match-found screen with the head icon and name of each player on both sides of a duel
 * match result. CrossTeamDuelMode calls OpenView with the message, and HandleAfterOpenView reads
 * it back to fill up to three slots per side and hide the rest.
 */
using UnityEngine;
using Proto;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.CrossTeamDuel
{
	/// <summary>
	/// 队伍确定视图
	/// </summary>
    class CrossTeamDuelMatchOkView : BaseView<CrossTeamDuelMatchOkView>
    {

		public override string url
		{
			get { return "UI/CrossTeamDuel/CrossTeamDuelMatchOkView.assetbundle"; }
		}
		
		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}
		
		public override bool isDestroy
		{
			get { return true; }
		}


		MultiDuelMatchResultMsg_93_6 matchResult;
		/// <summary>
		/// Stores the message before opening, because HandleAfterOpenView reads it.
		/// </summary>
		public void OpenView(MultiDuelMatchResultMsg_93_6 matchResult)
		{
			this.matchResult = matchResult;
            OpenView();
		}
		protected override void HandleAfterOpenView ()
		{
			for(int i=0;i<3;++i)
            {
                UISprite head = this.FindInChild<UISprite>("headMy/" + i);
                // Slots past the team size are hidden, so a team of two shows only slots 0 and 1.
                NGUITools.SetActive(head, i < matchResult.left.Count);
                if (i < matchResult.left.Count)
                {
                    PMdMatchPlayer player=  matchResult.left[i];
                    head.atlas = Com.Game.Module.Manager.AtlasManager.Instance.GetAtlas("CommonIcon");
                    head.spriteName = Com.Game.Module.Role.RoleMode.Instance.GetPlayerHeadSpriteName(player.job);
                    UILabel name = this.FindInChild<UILabel>("headMy/" + i + "/name");
                    name.text = player.name;
                }
            }
			for(int i=0;i<3;++i)
            {
                UISprite head = this.FindInChild<UISprite>("headEnemy/" + i);
                NGUITools.SetActive(head, i < matchResult.right.Count);
                if (i < matchResult.right.Count)
                {
                    PMdMatchPlayer player = matchResult.right[i];
                    head.atlas = Com.Game.Module.Manager.AtlasManager.Instance.GetAtlas("CommonIcon");
                    head.spriteName = Com.Game.Module.Role.RoleMode.Instance.GetPlayerHeadSpriteName(player.job);
                    UILabel name = this.FindInChild<UILabel>("headEnemy/" + i + "/name");
                    name.text = player.name;
                }
            }
            // Lays out both grids again after slots were shown or hidden.
            this.FindInChild<UIGrid>("headMy").Reposition();
            this.FindInChild<UIGrid>("headEnemy").Reposition();
        }
	}
}
