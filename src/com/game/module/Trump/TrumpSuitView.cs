/*
 * Shows every treasure suit from the static data in a scrolling grid, with the player's active
 * suits first, marked, and coloured green, and the rest grey. Init loads all suit records once.
 * OpenView(activeSuits) stores the active list before opening. HandleAfterOpenView builds the grid
 * rows on first use, sorts the suits, and fills each row by index. Destroy empties both lists.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;

namespace Com.Game.Module.Trump
{
	class TrumpSuitView :com.game.module.test.BaseView<TrumpSuitView>
	{
		//UIScrollView 滚动视图
		private UIScrollView scrollView;
		//UIGrid    格子
		private UIGrid grid;         
		// icon格子物体
		private GameObject baseGridItemGo;
		// 关闭按钮
		private Button btnClose;
		//是否已经初始化了格子
		private bool hadInitGrid = false;
		// 已激活的法宝套装
		private List<SysTrumpSuit> activeSuits;   
		//法宝套装列表
		private List<SysTrumpSuit> sysSuits;           
		//格子物体
		private List<GameObject> girdItems;   

		public override string url {
			get { return "UI/Trump/TrumpSuitView.assetbundle"; }
		}
		public override com.game.module.test.ViewLayer layerType {
			get {
				return com.game.module.test.ViewLayer.TopUILabyer;
			}
		}
		public override bool isDestroy {
			get {
				return true;
			}
		}

		protected override void Init()
		{      // 初始化
			girdItems = new List<GameObject>();
			scrollView=this.FindInChild<UIScrollView>("window/content/ScrollView");
			grid=this.FindInChild<UIGrid>("window/content/ScrollView/Grid");
			baseGridItemGo=FindChild("window/content/ScrollView/Grid/0");
			btnClose=this.FindInChild<Button>("btn_close");
			// Clicking the close button only closes the view; no state is reset here.
			btnClose.onClick=(go) => CloseView();

			// The dictionary values are copied into a list so they can be sorted by activity and
			// id.
			Dictionary<uint,object> suitDic=BaseDataMgr.instance.GetDicByType<SysTrumpSuit>();
			sysSuits=new List<SysTrumpSuit>();
			foreach (SysTrumpSuit suit in suitDic.Values) {   // 装入法宝套装
				sysSuits.Add(suit);
			}
			
			hadInitGrid=false;
		}

		protected override void HandleAfterOpenView ()
		{    // 打开后赋值操作

			// The rows must exist before the loop below, which walks girdItems and reads sysSuits
			// at the same index.
			initGrid();                       
			// 排序，优先排激活的
			sysSuits.Sort(suitSortFunc);       


			// 赋值
			string color;       // 颜色，激活的颜色为绿色
			for (int i=0;i<girdItems.Count;i++) {
				GameObject go=girdItems[i];
				UILabel label=NGUITools.FindInChild<UILabel>(go,"name");
				UILabel descLabel=NGUITools.FindInChild<UILabel>(go,"desc");
				UISprite activeSp=NGUITools.FindInChild<UISprite>(go,"active");

				color=string.Empty;
				// Active is decided by position rather than by id, so this only matches the sort
				// when every entry in activeSuits appears once in sysSuits.
				if(i<activeSuits.Count){
					NGUITools.SetActive(activeSp,true);
					color="[4eff00]";
				}else{              // 未激活的为灰色
					NGUITools.SetActive(activeSp,false);
					color="[757575]";
				}

				label.text=color+sysSuits[i].name;
				// Each row's description is the text of the skill record named by the suit's
				// effect_skill.
				descLabel.text=color+BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)sysSuits[i].effect_skill).desc;
			}

		}

		// 初始化格子
		private void initGrid(){
			if(!hadInitGrid){
				for (int i=0;i<sysSuits.Count;i++) {
					// Children are named "0", "1" and so on, so the template row "0" is reused as
					// the first row and only missing rows are cloned from it.
					GameObject go=grid.FindChild(i+"");
					if(go==null){
						go=GameObject.Instantiate(baseGridItemGo);
					}
					go.name=i+"";
					go.transform.parent=grid.transform;
					// Position and scale are reset because UIGrid.Reposition below lays the rows
					// out from their parent.
					go.transform.localPosition=Vector3.zero;
					go.transform.localScale=Vector3.one;
					go.SetActive(true);
					girdItems.Add(go);
				}
				grid.Reposition();
				hadInitGrid=true;
			}
		}

		// 已激活的法宝套装里是否包含该套装
		private bool activeSuitsContains(uint id){
			// A null active list means no suit counts as active.
			if(activeSuits==null){
				return false;
			}
			for (int i=0;i<activeSuits.Count;i++) {
				if(activeSuits[i].unikey==id){
					return true;
				}
			}
			return false;
		}

		protected override void HandleBeforeCloseView ()
		{
		
		}
		// 把数据用完置空，方便复用数据
		public override void Destroy ()
		{
			// Emptying the lists here means Init must run again to reload the suit data.
			sysSuits.Clear();
			girdItems.Clear();
		}

		public void OpenView(List<SysTrumpSuit> activeSuits){
			this.activeSuits=activeSuits;
			OpenView();
		}
		// 法宝的排序规则
		private int suitSortFunc(SysTrumpSuit suit1,SysTrumpSuit suit2)
		{
			int suit1active=activeSuitsContains(suit1.unikey)?1:0;
			int suit2active=activeSuitsContains(suit2.unikey)?1:0;
			// Active suits sort first, and ties are broken by ascending unikey. For example, ids
			// 3, 1 and 2 with 2 active sort to 2, 1, 3.
			if (suit1active - suit2active == 0)
				return (int)(suit1.unikey - suit2.unikey);
			else
				return suit2active - suit1active;
		}
	}
}
