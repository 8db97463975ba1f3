/*
 * Fills one row of the maze activity list: setInfo shows the NPC name, the curNum/maxNum progress,
 * the map name as an underlined link and the passed marker, then lays out the row's reward icons.
 * Clicking the map name auto-paths to the maze's map position and closes both the experience and
 * activity views.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.StarMaze
{
	public class StarMazeItem : MonoBehaviour
	{
		private UILabel lab_lv;
		private UILabel lab_name;
		private UILabel lab_map;
		private UISprite sp_dead;
		private ItemAsynCreater gr_items;
		private UISprite bg;
		private bool isInit = false;
		public PStarMazeInfo mazeVO;

		void Awake()
		{
			// Guarded because setInfo calls Awake too, so the lookups run once whichever call
			// comes first.
			if (isInit)
			{
				return;
			}
			isInit = true;
			bg = gameObject.GetComponent<UISprite>();
			lab_lv = NGUITools.FindInChild<UILabel>(gameObject, "lab_lv");
			lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
			lab_map = NGUITools.FindInChild<UILabel>(gameObject, "lab_map");
			sp_dead = NGUITools.FindInChild<UISprite>(gameObject, "sp_dead");
			NGUITools.SetActive(sp_dead,false);
			NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject).onClick = (e)=>{
				autoroad.AutoRoad.intance.moveTo(new autoroad.RunPathVo(mazeVO.mapid, mazeVO.x, mazeVO.y,mazeVO.id.ToString(), "tznpc", 1));
				Singleton<ExperienceView>.Instance.CloseView();
				Singleton<StarMazeActivityView>.Instance.CloseView();
			};
			gr_items = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "gr_items"));
			gr_items.itemTemplete = NGUITools.FindChild(gameObject, "gr_items/item");
		}

		public void setInfo(PStarMazeInfo vo,int i)
		{
			Awake();
			// Alternating backgrounds: an even index uses liebiaodi2, an odd one liebiaodi1.
			if (i%2 == 0) 
			{
				bg.spriteName = "liebiaodi2";
			}
			else 
			{
				bg.spriteName = "liebiaodi1";
			}
			mazeVO = vo;
			// npcid and mapid must exist in the static data, since their names are read directly.
			SysNpcVo npc = BaseDataMgr.instance.GetDataById<SysNpcVo>(vo.npcid);
			lab_name.text = npc.name;
			lab_lv.text = vo.curNum + "/" + vo.maxNum;
			lab_map.text = "[u]"+BaseDataMgr.instance.GetDataById<SysMapVo>(vo.mapid).name+"[-]";
			NGUITools.SetActive(sp_dead, vo.isPass);
			InitReward();
		}

		private void InitReward()
		{
			var reward = mazeVO.reward;
			// A row filled again takes its reward slots again by index; those past the list stay hidden.
			gr_items.SetItemListActive(false);
			for (int i = 0; i < reward.Count; i++)
			{
				var goodsID = reward[i];
				ItemContainer e = gr_items.GetPoolItem<ItemContainer>(i);
				e.initContainer();
				e.setGoods(goodsID);
				e.updateGoodsSprite();
			}
			gr_items.Reposition();
		}

		private void OnEnterClick(GameObject go)
		{
		}

		public void SetState(uint state)
		{
			NGUITools.SetActive(sp_dead, state == 2u);
		}
	}
}
