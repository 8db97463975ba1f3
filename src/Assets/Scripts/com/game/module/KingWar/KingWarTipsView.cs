/*
 * Shows a live ranking panel during battles on the king war rank and finals maps. It updates only
 * on KingWarMode code 22, turning KingTipsRank.list into rows cloned from a hidden template. Rows
 * are pooled in infolist and reused by index, and any surplus rows are hidden. On the rank map
 * each row shows the name and phase name; otherwise it shows the name with the VIP level and the
 * numeric phase. Ranks below 4 use a sprite instead of a number, and the background is resized to
 * fit the rows.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game;
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.Public.UICommon;

namespace Assets.Scripts.com.game.module.KingWar
{

	public class KingWarTipsView : BaseView<KingWarTipsView>, BattleViewNode
	{
		private UIGrid m_Grid;	
		private GameObject m_GridItem;
		public UISprite m_listbg;


		//自己的
		private UILabel labMyName;
		private UILabel labMyTop;
		private UILabel labRevive;

		private UILabel labOver;
		
	
		
		UILabel[] labTopList;
		UILabel[] labDamageList;
		
		List<ItemInfoStruct> infolist = new List<ItemInfoStruct>();

		/// <summary>
		/// Caches one row's object and labels so reused rows need no second child lookup.
		/// </summary>
		private class ItemInfoStruct
		{
			public GameObject gameObject;
		    public UILabel lab_name;
		    public UILabel lab_phase;
		    public UILabel lab_score;
		    public UISprite rank_icon;
            public UILabel rank_num;
		}


		protected override void Init()
		{
			m_listbg = FindInChild<UISprite>("list");
			m_Grid = FindInChild<UIGrid>("list/grid");
			m_GridItem = FindChild("list/grid/1");
			m_GridItem.SetActive(false);			

			labMyName = FindInChild<UILabel>("my/name");

            // The header text is picked once at initialisation from the map type, not on each
            // update.
            if (MapParser.Instance.IsKingWarRank)
            {
                labMyName.text = LanguageManager.GetWord("KingWarTipsView_100");
            }
            else
            {
                labMyName.text = LanguageManager.GetWord("KingWarTipsView_200");
            }




        }

		//打开界面重置状态
		protected override void HandleAfterOpenView()
		{

		}

		public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += UpdateBossHandler;

        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= UpdateBossHandler;
        }

        /// <summary>
        /// Clones the template into the grid and appends the row to infolist, so a row's position
        /// in infolist matches its index in the rank list.
        /// </summary>
        private ItemInfoStruct CreateRankItem()
        {
            ItemInfoStruct data = new ItemInfoStruct();
            data.gameObject = NGUITools.AddChild(m_Grid.gameObject, m_GridItem);
			data.lab_name = NGUITools.FindInChild<UILabel>(data.gameObject, "name");
			data.lab_phase = NGUITools.FindInChild<UILabel>(data.gameObject, "phase");
			data.lab_score = NGUITools.FindInChild<UILabel>(data.gameObject, "score");
            data.rank_icon = NGUITools.FindInChild<UISprite>(data.gameObject, "rank_icon");
            data.rank_num = NGUITools.FindInChild<UILabel>(data.gameObject, "rank_num");
            infolist.Add(data);
            return data;
        }

		private void UpdateBossHandler(object sender, int code)
		{
			if (code == KingWarMode.UPDATE_CODE_22)
			{
                int i = 0;

                // Rows that already exist are reused by index, and rows are created only when the
                // list is longer than any earlier one.
                for (i = 0; i < Singleton<KingWarMode>.Instance.KingTipsRank.list.Count; i++)
                {
                    ItemInfoStruct item;

                    PKwQualifyRank data = Singleton<KingWarMode>.Instance.KingTipsRank.list[i];
                    if (i < infolist.Count)
                    {
                        item = infolist[i];
                    }
                    else
                    {
                        item = CreateRankItem();
                    }
                    item.gameObject.SetActive(true);
                    item.lab_phase.text = data.phase.ToString();
                    item.lab_score.text = data.score.ToString();
                    if (MapParser.Instance.IsKingWarRank)//现场点星
                    {
                        item.lab_name.text = data.name;
                        item.lab_phase.text = Singleton<KingWarMode>.Instance.PhaseNameDic[(byte)data.phase];
                    }
                    else//活动资格
                    {
                        item.lab_name.text = data.name + "(" + data.vip + ")";
                        item.lab_phase.text = data.phase.ToString();
                    }
                    // Ranks 1 to 3, and any value below 4, get a rank sprite and hide the number
                    // label.
                    if (data.rank < 4)
                    {
                        NGUITools.SetActive(item.rank_num, false);
                        NGUITools.SetActive(item.rank_icon, true);
                        item.rank_icon.spriteName = UIUtils.GetRankSpriteName((byte)data.rank);
                    }
                    else
                    {
                        NGUITools.SetActive(item.rank_icon, false);
                        NGUITools.SetActive(item.rank_num, true);
                        item.rank_num.text = data.rank.ToString();
                    }
                }
                // After the loop i equals the row count. The height is the integer cell height
                // times the count plus 10, so 5 rows of 30 give 160.
                m_listbg.SetDimensions(m_listbg.width, (int)m_Grid.cellHeight * i + 10);
                // Rows left over from a longer earlier list are hidden but kept for reuse.
                for (; i < infolist.Count; i++)
                {
                    infolist[i].gameObject.SetActive(false);
                }
                m_Grid.Reposition();
            }		

		}
		
		public override void Update()
		{
            
		}



	    public bool TryOpen(global::com.game.module.battle.BattleView battle)
	    {
	        // Shown on either king war map. On any other map it closes and returns false so the
	        // battle view can try its other nodes.
	        if (MapParser.Instance.IsKingWarRank || MapParser.Instance.IsKingWarFinals)
	        {
                battle.OpenTopView();
                OpenView();
                return true;
	        }
	        else
	        {
                CloseView();
                return false;
	        }
	    }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
}

}
