/*
 * Shows the cross-team duel ranking: the player's kill count and rank, plus one row per ranked
 * player with kills and reward. Opening the view sends a rank request through CrossTeamDuelControl
 * and shows a waiting view. When CrossTeamDuelMode stores the reply and raises UPDATE_RANK, the
 * waiting view closes and SetRank fills the list from the stored message. Each row is a clone of a
 * hidden template inside the grid.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.CrossTeamDuel
{
    public class CrossTeamDuelRankView : BaseView<CrossTeamDuelRankView>
    {
        public override string url
        {
            get { return "UI/CrossTeamDuel/CrossTeamDuelRankView.assetbundle"; }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        private UILabel lab_myRank;
        private UILabel lab_timeDesc;

        private List<GameObject> rankItemList;
		private UIWidgetContainer moreLab;
		public UILabel lab_num;
		public UILabel lab_myrank;
		UIScrollView scrollView;
		UIGrid itemGrid;
		GameObject rankItemTemplate;
        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
			(this.FindInChild<Button>("btn_close") as UIWidgetContainer).onClick = delegate(GameObject obj){
				this.CloseView();
			};

		   lab_num= this.FindInChild<UILabel>("lab_num");
		   lab_myrank = this.FindInChild<UILabel>("lab_myRank");
		   scrollView = this.FindInChild<UIScrollView>("panel");
           itemGrid = this.FindInChild<UIGrid>("panel/grid");
           // The template stays inactive and serves only as the source for the AddChild clones.
           rankItemTemplate = FindChild("panel/grid/rankItem");
		   rankItemTemplate.SetActive(false);
        }


        protected override void HandleAfterOpenView()
        {
			Singleton<CrossTeamDuelControl>.Instance.ReqRank();
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }


        protected override void HandleBeforeCloseView()
        {

        }





        public override void Destroy()
        {

        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to dataUpdated, which passes only a code, although the handler's name
            // suggests a parameter.
            CrossTeamDuelMode.Instance.dataUpdated += this.DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            CrossTeamDuelMode.Instance.dataUpdated -= this.DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code)
        {
			if (code == CrossTeamDuelMode.UPDATE_RANK)
            {
				Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                SetRank();
            }
       }

		/// <summary>
		/// Needs CrossTeamDuelRank to be set, which UpdateCrossTeamRank does before raising
		/// UPDATE_RANK.
		/// </summary>
		public void SetRank()
		{
			MultiDuelRankInfoMsg_93_10 msg = Singleton<CrossTeamDuelMode>.Instance.CrossTeamDuelRank;
			this.lab_num.text = LanguageManager.GetWord("CrossTeamDuelRankView_100") + msg.kill;
			// A rank of 0 shows a fixed word; any other rank is appended as a number to a prefix
			// word.
			this.lab_myrank.text = msg.myRank ==0? LanguageManager.GetWord("CrossTeamDuelRankView_200"):LanguageManager.GetWord("CrossTeamDuelRankView_300") + msg.myRank;
			
			// Earlier rows and the template are hidden rather than removed, then a new clone is
			// added per entry, so the grid's child count rises with each refresh.
			for (int i = 0; i < itemGrid.transform.childCount; i++)
			{
				itemGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			
			for (int i = 0; i < msg.list.Count; i++)
			{
				GameObject item = NGUITools.AddChild(itemGrid.gameObject,rankItemTemplate);
				item.SetActive (true);
				this.setItemInfo (item,msg.list[i]);
			}
			// Lays out the newly activated rows.
			itemGrid.Reposition();
		}

        private   void setItemInfo(GameObject item, PCustomDataType.PMultiDuelRank vo)
        {

            UISprite rankicon = NGUITools.FindInChild<UISprite>(item, "icon");
            UILabel ranklab = NGUITools.FindInChild<UILabel>(item, "rank");
            UILabel lab_name = NGUITools.FindInChild<UILabel>(item, "lab_name");
            UILabel lab_kill = NGUITools.FindInChild<UILabel>(item, "lab_kill");
            UILabel lab_award = NGUITools.FindInChild<UILabel>(item, "lab_award");
            UISprite lab_icon = NGUITools.FindInChild<UISprite>(item, "lab_awardicon");


            // Ranks 1 to 3 show a rank sprite; rank 0 and ranks of 4 or more show the number as
            // text.
            if (vo.rank != 0 && vo.rank < 4)
            {
                NGUITools.SetActive(ranklab, false);
                NGUITools.SetActive(rankicon, true);
				rankicon.spriteName = UIUtils.GetRankSpriteName((byte)vo.rank);
            }
            else
            {
                NGUITools.SetActive(ranklab, true);
                NGUITools.SetActive(rankicon, false);
                ranklab.text = vo.rank.ToString();
            }

            lab_name.text = vo.name;
            lab_kill.text = vo.killTimes.ToString();
            // Reward row 0 gives the icon sprite name in [0][0] and the amount in [0][1]; when the
            // rank has no reward entry, the award widgets keep the template's content.
            SysMultiDuelRankRewardVo bag=BaseDataMgr.instance.GetCrossDuelRankRewardVo(vo.rank);
            if (bag != null)
            {
				lab_award.text =bag.reward[0][1].ToString(); 
                lab_icon.spriteName = bag.reward[0][0].ToString() ;
            }
        }
    }
}
