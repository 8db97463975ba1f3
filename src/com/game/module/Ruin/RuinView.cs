/*
 * Drives the ruin board screen: a 6×6 grid of cells plus a reward pager, a bag pager and status
 * labels. On open it asks RuinMode for the full state. RuinMode's dataUpdatedWithParam events then
 * come back through DataUpdatedParam, which sends each message code to a refresh method. Cell
 * buttons, bag slots and Revive send player actions back through RuinMode, and the server's
 * replies redraw the screen. The bag and the monster cells share the singleton's i_UseGoodsPos: a
 * card-type item picked in the bag is spent on the next monster cell that is clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using com.game.module;
using com.game.vo;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.Rules;
using Com.Game.Module.TopList;
using Com.Game.Module.Manager;

namespace com.game.module.Ruin
{
	public class RuinView : BaseView<RuinView>
	{
		#region 继承基类

		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
		public override string url { get { return "UI/Ruin/RuinView.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		/// <summary>
		/// The same id is handed to RulesView when the rules button is pressed.
		/// </summary>
		public override int panelID{ get { return 273;} }
		private SysPriceVo m_Price;
		/// <summary>
		/// Loads the price row once on first access and reuses it. Revive reads its diam array,
		/// where the number of revives already spent picks the price.
		/// </summary>
		private SysPriceVo GetPriceVo 
		{
			get 
			{
				if (m_Price == null) 
				{
					m_Price = BaseDataMgr.instance.GetDataById<SysPriceVo> (4810);
				}
				return m_Price;
			}
		}

		protected override void Init()
		{
			// Clears any card item left pending from an earlier session, so that monster clicks
			// start out as plain clicks.
			i_UseGoodsPos = 0;
			FindInChild<Button> ("btn_close").onClick = (go) => {
				CloseView ();
			};
			FindInChild<Button> ("left/btn_start").onClick = (go) => {
				Singleton<TopListView>.Instance.OpenView (7);
			};
			FindInChild<Button> ("btn_rules").onClick = (go) => {
				RulesView.instance.ShowWindow (panelID, null);
			};
			FindInChild<Button> ("left/btn_reveive").onClick = (go) => {
				Revive();
			};
			lab_current = FindInChild<UILabel> ("left/lab_current");
			lab_energy = FindInChild<UILabel> ("left/lab_energy");
			lab_rank = FindInChild<UILabel> ("left/lab_rank");
			lab_diff = FindInChild<UILabel> ("left/lab_diff");
			lab_fight = FindInChild<UILabel> ("right/juese/lab_fight");
			lab_hp = FindInChild<UILabel> ("right/juese/lab_hp");
			lab_coin = FindInChild<UILabel> ("right/juese/lab_coin");
			lab_energy2 = FindInChild<UILabel> ("right/juese/lab_energy");
			lab_num = FindInChild<UILabel> ("lab_num");
			m_HeadPosObj = FindChild ("right/juese/tippos");
			// Adds the head icon component to the node only if it is missing, so reopening the
			// view does not stack duplicates.
			HeadSpriteIcon hist = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("right/juese/btn_head/background"));
			hist.SetInfo(MeVo.instance.Id,MeVo.instance.job,MeVo.instance.custom_icon,false);
			m_RewardPageInfo = new RuinPageInfo ();
			m_RewardPageInfo.SetPageObj (FindChild ("left/reward/scrollview/pageview"), FindChild ("left/reward/pageBar"));
			m_GoodsPageInfo = new RuinPageInfo ();
			m_GoodsPageInfo.SetPageObj (FindChild ("right/scrollview/pageview"), FindChild ("right/pageBar"));

			m_CentreGrid = FindInChild<UIGrid> ("centre/Grid");
			o_CentreGridItem = FindChild ("centre/Grid/0");
			// The template's icon atlas is set before cloning, so every clone made below inherits
			// it.
			o_CentreGridItem.FindInChild<UISprite> ( "0/icon").atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon1");
			m_RuinItemList = new List<RuinGridItem> ();
			// Children already in the scene are reused first. Each one is renamed to its list
			// index so that name, list position and board index y*6+x all agree.
			int count = m_CentreGrid.gameObject.transform.childCount;
			for (int i = 0; i<count; i++) {
				RuinGridItem item = new RuinGridItem ();
				item.gameobject = m_CentreGrid.gameObject.transform.GetChild (i).gameObject;
				item.gameobject.name = i.ToString ();
				m_RuinItemList.Add (item);
			}
			// Clones the template until the list holds 36 cells (i_RuinCelX × i_RuinCelY). Every
			// later lookup indexes this list as y * i_RuinCelX + x, so the count must stay 36.
			for (int i = count; i<36 ; i++ ) {
				RuinGridItem item = new RuinGridItem ();
				item.gameobject = NGUITools.AddChild(m_CentreGrid.gameObject,o_CentreGridItem);
				item.gameobject.name = i.ToString ();
				m_RuinItemList.Add (item);
			}
		}
		/// <summary>
		/// Must stay symmetric with CancelUpdateHandler. Otherwise a closed, destroyed view would
		/// keep receiving RuinMode events.
		/// </summary>
		public override void RegisterUpdateHandler()//注册数据监听
		{
			Singleton<RuinMode>.Instance.dataUpdated += DataUpdated;
			Singleton<RuinMode>.Instance.dataUpdatedWithParam += DataUpdatedParam;
		}
		
		public override void CancelUpdateHandler()//注销数据监听
		{
			Singleton<RuinMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<RuinMode>.Instance.dataUpdatedWithParam -= DataUpdatedParam;
		}
		
		protected override void HandleAfterOpenView()
		{
			// The board is only drawn when the reply arrives as the RuinInfo code in
			// DataUpdatedParam. Until then the cells keep their Init appearance.
			Singleton<RuinMode>.Instance.SendRuinInfo ();
		}
		
		protected override void HandleBeforeCloseView()
		{
			
		}
		#endregion
		/// <summary>
		/// Stair goods id. The stair cell is shown as open even while locked and is never turned
		/// into a Lock cell by a neighbouring monster.
		/// </summary>
		const int RUIN_GOODSID_STAIR = 20013;
		/// <summary>
		/// Shop goods id. Clicking it asks for confirmation before the click is sent.
		/// </summary>
		const int RUIN_GOODSID_SHOP = 20002;
		public const int i_RuinCelX = 6;
		public const int i_RuinCelY = 6;
		/// <summary>
		/// Only the State setter reads these values. Open is later upgraded to OpenGoods or
		/// OpenMonster by UpdateRuinGridItem, and Off cells become Visible or Lock through their
		/// neighbours.
		/// </summary>
		enum RuinItemState
		{
			None = 0,
			Open = 1,
			OpenGoods = 2,
			OpenMonster = 3,
			Off = 4,
			Visible = 5,
			Lock = 6,
		}
		/// <summary>
		/// Splits a flat item list into pages of PageNum slots, with one page-bar button per page
		/// that centres the pager on it.
		/// </summary>
		class RuinPageInfo//翻牌页
		{
			public UIGrid m_RewardGrid;//放置页的表
			public GameObject m_RewardItem;//一个页的显示，包含表
			public UIGrid m_RewardItemGrid;//放置物品的表
			public GameObject m_RewardItemGridItem;//物品的显示，只包含图标
			public UICenterOnChild m_Center;
			public UIGrid m_RewardPageBarGrid;//页掩码
			public GameObject m_RewardPageBarGridItem;
			const int PageNum = 6;
			public List<GameObject> m_PageList = new List<GameObject> ();//所有页集合
			public List<GameObject> m_PageBarList = new List<GameObject> ();//所有掩码集合
			public List<ItemContainer> m_Goods = new List<ItemContainer>();//物品列表

			/// <summary>
			/// Must run before SetRewardList or SetGoodsList. It finds the page grid, the first
			/// page used as the clone template, and the bar grid with its template, and records the
			/// pages and bars already present in the scene.
			/// </summary>
			public void SetPageObj(GameObject pageObj,GameObject barObj)
			{
				m_RewardGrid = NGUITools.FindInChild<UIGrid>(pageObj,null);
				m_RewardItemGrid = NGUITools.FindInChild<UIGrid> (m_RewardGrid.gameObject, "Grid");
				m_RewardItem = m_RewardItemGrid.gameObject;
				m_RewardItemGridItem = NGUITools.FindChild (m_RewardItem, "0");

				m_Center = NGUITools.FindInChild<UICenterOnChild>(pageObj,null);

				m_RewardPageBarGrid = NGUITools.FindInChild<UIGrid>(barObj,null);
				m_RewardPageBarGridItem = NGUITools.FindChild (m_RewardPageBarGrid.gameObject, "0");

				// Page and bar lists are filled in child order. SetRewardList and SetGoodsList
				// index both lists with the same pageIndex, so the two must stay the same length.
				int pageCount = m_RewardGrid.gameObject.transform.childCount;
				for (int i = 0; i<pageCount; i++)
				{
					m_PageList.Add(m_RewardGrid.gameObject.transform.GetChild(i).gameObject);
				}
				int pageBarCount = m_RewardPageBarGrid.gameObject.transform.childCount;
				for (int i = 0; i<pageBarCount; i++)
				{
					m_PageBarList.Add(m_RewardPageBarGrid.gameObject.transform.GetChild(i).gameObject);
				}
			}

			/// <summary>
			/// Each entry is a pair: it[0] is the goods id and it[1] is the count shown in an
			/// ItemContainer.
			/// </summary>
			public void SetRewardList(uint[][] goodslist)
			{
				GameObject page = null;

				CreatePage (goodslist.Length);
				//获得父物体触发事件，重置位置
				m_RewardGrid.onReposition = () => 
				{
					m_Center.CenterOn(m_PageList[0].transform);
				};
				// Repositioning fires the onReposition callback set just above, which snaps the
				// pager back to the first page after the layout changes.
				m_RewardGrid.Reposition ();
				m_RewardPageBarGrid.Reposition ();
				int pageIndex = 0;
				// slotIndex starts above PageNum so the first item always opens page 0. After that, every
				// 6 items move on to the next page and activate its page-bar button.
				int slotIndex = 100;
				foreach (var it in goodslist) 
				{
					slotIndex++;
					if (slotIndex >= PageNum)
					{
						page = m_PageList[pageIndex];
						page.SetActive(true);
						GameObject temPage = page;
						GameObject temPageBar = m_PageBarList[pageIndex];
						temPageBar.FindInChild<Button>(null).onClick = (go) => 
						{
							m_Center.CenterOn(temPage.transform);
						};
						temPageBar.SetActive(true);
						slotIndex = 0;
						pageIndex++;
					}
					// Slots are the page's children taken by index, so every page must have at
					// least PageNum children.
					GameObject slot = page.transform.GetChild (slotIndex).gameObject;
					slot.SetActive (true);
					ItemContainer ic = NGUITools.FindInChild<ItemContainer> (slot, "goods");
					if (ic == null) 
					{
						ic = slot.AddComponent<ItemContainer>();
					}
					// An ItemContainer is reused when found under "goods". Otherwise one is added
					// to the slot, and the container is re-initialised before new goods are set.
					ic.initContainer();
					ic.setGoods(it[0], 0,true);
					ic.setItemCount(it[1],true);
					ic.updateGoodsSprite();
				}
				// The rest of the last page is filled with empty icons. If goodslist is empty, page
				// stays null here, unlike SetGoodsList, which falls back to page 0.
				for (int k = slotIndex +1; k < PageNum; k++) 
				{
					GameObject slot = page.transform.GetChild (k).gameObject;
					ItemContainer ic = NGUITools.FindInChild<ItemContainer> (slot, "goods");
					if (ic == null) 
					{
						ic = slot.AddComponent<ItemContainer>();
					}
					ic.initContainer();
					ic.setGoods(Singleton<ItemManager>.Instance.EMPTY_ICON, 0,true);
					ic.updateGoodsSprite();
				}
			}

			/// <summary>
			/// Sorts the given list in place by pos, so the bag is shown in server slot order and
			/// the caller's list is reordered too.
			/// </summary>
			public void SetGoodsList(List<PCustomDataType.PRuinItem> goodslist)
			{
				goodslist.Sort((o1,o2) => { return o1.pos - o2.pos; });
				GameObject page = null;
				CreatePage (goodslist.Count);
				//获得父物体触发事件，重置位置
				m_RewardGrid.onReposition = () => 
				{
					m_Center.CenterOn(m_PageList[0].transform);
				};
				m_RewardGrid.Reposition ();
				m_RewardPageBarGrid.Reposition ();
				int pageIndex = 0;
				int slotIndex = 100;
				foreach (var it in goodslist) 
				{
					slotIndex++;
					if (slotIndex >= PageNum)
					{
						page = m_PageList[pageIndex];
						page.SetActive(true);
						GameObject temPage = page;
						GameObject temPageBar = m_PageBarList[pageIndex];
						temPageBar.FindInChild<Button>(null).onClick = (go) => 
						{
							m_Center.CenterOn(temPage.transform);
						};
						temPageBar.SetActive(true);
						slotIndex = 0;
						pageIndex++;
					}
					GameObject slot = page.transform.GetChild (slotIndex).gameObject;
					slot.SetActive (true);
					// The icon and description come from the item config. The slot is wired with
					// this item's pos and id captured in locals, so each closure keeps its own
					// values.
					SysRuinItemVo vo = Singleton<RuinMode>.Instance.GetGoods (it.goodsId);
					slot.FindInChild<UISprite> ("goods").atlas = Singleton<AtlasManager>.Instance.GetAtlas ("CommonIcon1");
					slot.FindInChild<UISprite> ("goods").spriteName = vo.icon;
					slot.FindInChild<UILabel> ("lab_num").text = it.num.ToString();
					byte temPos = it.pos;
					uint id = it.goodsId;
					slot.FindInChild<Button>(null).onClick = (go) => 
					{
						// If Revive shows a revive prompt or an out-of-revives message (energy or
						// hp at zero), the item dialog is skipped.
						if(Singleton<RuinView>.Instance.Revive())
						{
							return;
						}
						// The first callback sends a sell for this slot. The second either marks a
						// card-type item as pending, to be spent on the next monster click, or
						// uses the item at once.
						ConfirmMgr.Instance.ShowCommonAlert(vo.desc,"OK_CANCEL",()=>
						{
							Singleton<RuinMode>.Instance.SendSellGoods(temPos);	
						}, LanguageManager.GetWord("RuinView_100"), ()=>
						{
							//如果是随机翻牌则aa待使用物品要特殊提示
							if(vo.type == (int)RuinMode.RUIN_ITEM_TYPE.CARD)
							{
								Singleton<RuinView>.Instance.i_UseGoodsPos = temPos;
							}
							else
							{
								Singleton<RuinMode>.Instance.SendUseGoods(temPos, 200,200);
							}
						},LanguageManager.GetWord("RuinView_200"));

					};
				}
				// With an empty bag, page 0 is chosen and slotIndex is set to -1, so the loop
				// below blanks all six slots of the one visible page.
				if (goodslist.Count == 0) 
				{
					slotIndex = -1;
					page = m_PageList[0];
				}
				// Blanks the slots after the last item so that labels and icons from an earlier,
				// longer list do not stay on screen.
				for (int k = slotIndex +1; k < PageNum; k++) 
				{
					GameObject slot = page.transform.GetChild (k).gameObject;
					slot.FindInChild<UILabel> ("lab_num").text = " ";
					slot.FindInChild<UISprite> ("goods").spriteName = " ";
				}
			}

			/// <summary>
			/// Hides every page, then adds one page and one bar for each PageNum items beyond the
			/// current capacity. Example: 2 pages hold 12; with 15 items the loop starts at 3, adds
			/// one page and stops, giving 18 slots.
			/// </summary>
			void CreatePage(int count)//计算倍修改Page，以存储所有物品
			{
				foreach (var it in m_PageList)
				{
					it.SetActive(false);
					
				}
				if (m_PageList.Count*6<count) 
				{
					for ( int i  = count - m_PageList.Count*6;  i> 0; i-=PageNum) 
					{
						m_PageList.Add(NGUITools.AddChild(m_RewardGrid.gameObject,m_RewardItem));
						m_PageBarList.Add(NGUITools.AddChild(m_RewardPageBarGrid.gameObject,m_RewardPageBarGridItem));
					}
				}
				// With no items, page 0 is still shown so the pager is not empty.
				if (count == 0) 
				{
					m_PageList[0].SetActive(true);
				}
			}
		}
		/// <summary>
		/// Wraps one board cell. It holds the last server data for the cell (lock, visibility,
		/// config id, monster stats, coordinates) and its widgets, and redraws and rewires the
		/// button whenever State is assigned.
		/// </summary>
		class RuinGridItem
		{
			private GameObject m_GameObject;
			public UISprite m_bg;
			public UISprite m_Icon;
			public Button m_button;
			public GameObject o_hp;
			public GameObject o_power;
			public UILabel lab_hp;
			public UILabel lab_power;
			RuinItemState i_State;
			public bool isLock;
			public bool isVisible;
			public uint configId;
			public ushort buyTimes;
			public uint monHp;
			public uint monFight;
			public byte x;
			public byte y;
			/// <summary>
			/// Assigning the GameObject caches every widget under child "0" and clears the icon. It
			/// must be set before State is assigned, because the State setter uses these widgets.
			/// </summary>
			public GameObject gameobject 
			{
				get {
					return m_GameObject;
				}
				set
				{
					m_GameObject = value;
					m_button = NGUITools.FindInChild<Button> (m_GameObject, "0");
					m_bg = NGUITools.FindInChild<UISprite> (m_GameObject, "0/background");
					m_Icon = NGUITools.FindInChild<UISprite> (m_GameObject, "0/icon");
					m_Icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon1");
					m_Icon.spriteName = " ";
					o_hp = NGUITools.FindChild (m_GameObject, "0/lab_hp");
					o_power= NGUITools.FindChild (m_GameObject, "0/lab_power");
					lab_hp = NGUITools.FindInChild<UILabel> (o_hp,null);
					lab_power = NGUITools.FindInChild<UILabel> (o_power,null);
				}
			}
			/// <summary>
			/// Every assignment first resets to a neutral cell: hp and power hidden, white
			/// background, and clicks and presses that only close the tips view. Each case then
			/// adds its own look and handlers, so assigning the same state again rewires it from
			/// scratch.
			/// </summary>
			public RuinItemState State
			{
				get{
					return i_State;
				}
				set
				{
					o_hp.SetActive (false);
					o_power.SetActive (false);
					m_button.onClick = (go) => 
					{
						Singleton<RuinTipsView>.Instance.CloseView();
					};
					m_button.onPress = (go,s) =>
					{
						Singleton<RuinTipsView>.Instance.CloseView();
					};
					m_bg.color = ColorConst.WHITE_COLOR;
					i_State = value;
					switch (value) 
					{
					// Unopened cell: grey background and blank icon, unless ShowVisible reveals
					// the content the server marked visible.
					case RuinItemState.Off:
						m_Icon.spriteName = " ";
						m_bg.spriteName = "yl_wtsgz";
						m_bg.color = ColorConst.GRAY_COLOR;
						ShowVisible();
						break;
					// Only Visible cells, an unlocked stair, goods cells and monster cells send a
					// board click. Off and Lock cells keep the close-tips handlers.
					case RuinItemState.Visible:
						m_bg.spriteName = "yl_kdjdgz";
						m_Icon.spriteName = " ";
						m_button.onClick = (go) => 
						{
							Singleton<RuinMode>.Instance.SendRuinClick(x, y);
						};
						ShowVisible();
						break;
					case RuinItemState.Lock:
						m_bg.spriteName = "yl_wfdjdgz";
						m_Icon.spriteName = " ";
						ShowVisible();
						break;
					case RuinItemState.Open:
						m_bg.spriteName = "yl_ydjgdgz";
						m_Icon.spriteName = " ";
						break;
					// A cell with configId 0 keeps the blank icon set by the Open branch. Only
					// cells holding goods get an icon and handlers here.
					case RuinItemState.OpenGoods:
						if(configId!=0)
						{
							// A locked stair shows its closed icon and does not respond. Once
							// unlocked it shows a different icon and sends a click.
							if(configId == RUIN_GOODSID_STAIR)
							{
								if(isLock)
								{
									m_Icon.spriteName = "yl_m";
								}
								else
								{
									m_Icon.spriteName = "yl_lt";
									m_button.onClick = (go) => 
									{
										Singleton<RuinMode>.Instance.SendRuinClick(x, y);
									};
								}
							}
							else
							{
								SysRuinItemVo vo = Singleton<RuinMode>.Instance.GetGoods(configId);
								//加载图片
								m_Icon.spriteName = vo.icon;
								m_button.onPress = (go,s) => 
								{
									if(s)
									{
										Singleton<RuinTipsView>.Instance.OpenView(configId);
									}
									else
									{
										Singleton<RuinTipsView>.Instance.CloseView();
									}
								};
								// The confirm text is formatted with 5 + 5*buyTimes. For example,
								// buyTimes 2 gives 15.
								if(configId == RUIN_GOODSID_SHOP)
								{
									string confirmText = string.Format(LanguageManager.GetWord("RuinView_300"),(5 + 5*buyTimes));									
									m_button.onClick = (go) => 
									{
										ConfirmMgr.Instance.ShowCommonAlert(confirmText,string.Empty,()=>
										                                 {
											Singleton<RuinMode>.Instance.SendRuinClick(x, y);
										});
									};
								}
								else
								{
									m_button.onClick = (go) => 
									{
										Singleton<RuinMode>.Instance.SendRuinClick(x, y);
									};
								}
							}
						}
						
						break;
					// Monster cells show hp and fight labels, and holding the cell opens the
					// monster tips.
					case RuinItemState.OpenMonster:
						if(configId!=0)
						{
							SysRuinMonsterVo vo = Singleton<RuinMode>.Instance.GetMonster(configId);
							//加载图片
							m_Icon.spriteName = vo.res_id;
							m_button.onClick = (go) => 
							{
								// A pending card item from the bag is used on this cell instead of
								// a plain click. The pending position is then reset to 0, so each
								// pick applies once.
								if(Singleton<RuinView>.Instance.i_UseGoodsPos != 0)
								{
									Singleton<RuinMode>.Instance.SendUseGoods(Singleton<RuinView>.Instance.i_UseGoodsPos,x, y);	
									Singleton<RuinView>.Instance.i_UseGoodsPos = 0;
								}
								else
								{
									Singleton<RuinMode>.Instance.SendRuinClick(x, y);
								}
							};
							m_button.onPress = (go,s) => 
							{
								if(s)
								{
									Singleton<RuinTipsView>.Instance.OpenView(configId);
								}
								else
								{
									Singleton<RuinTipsView>.Instance.CloseView();
								}
							};
							o_hp.SetActive (true);
							o_power.SetActive (true);
							lab_hp.text = monHp.ToString();
							lab_power.text = monFight.ToString();
						}

						break;
					default:
						m_bg.spriteName = "yl_wfdjdgz";
						break;
					}
				}
			}

			/// <summary>
			/// Both the goods and monster tables are checked by configId. If both have an entry,
			/// the monster icon is the one that stays.
			/// </summary>
			public void ShowVisible()
			{
				if (isVisible&&configId!=0) 
				{
					Debug.Log("VisID:"+configId);
					SysRuinItemVo goodsvo = Singleton<RuinMode>.Instance.GetGoods(configId);
					if(goodsvo!=null)
					{
						m_Icon.spriteName = goodsvo.icon;
					}
					SysRuinMonsterVo monstervo = Singleton<RuinMode>.Instance.GetMonster(configId);
					if(monstervo!=null)
					{
						m_Icon.spriteName = monstervo.res_id;
					}
				}
			}
		}

		//View标签-start
		private List<RuinGridItem> m_RuinItemList;
		private GameObject m_HeadPosObj;
		private UILabel lab_current;
		private UILabel lab_energy;
		private UILabel lab_energy2;
		private UILabel lab_rank;
		private UILabel lab_diff;
		private UILabel lab_fight;
		private UILabel lab_hp;
		private UILabel lab_coin;
		private UILabel lab_num;
		private UIGrid m_CentreGrid;
		private GameObject o_CentreGridItem;
		private RuinPageInfo m_RewardPageInfo;
		private RuinPageInfo m_GoodsPageInfo;//放置物品的显示页
		//View标签-end
		public byte i_UseGoodsPos;//使用卡牌登物品的位置
		/// <summary>
		/// The floor config last loaded by UpdateReward, whose pass_reward feeds the reward pager.
		/// </summary>
		public SysRuinVo RuinVo;
		private RuinInfoMsg_109_1 m_RuinInfo;
		private uint m_energy;
		private uint m_hp;
		private uint m_remainTimes;
		private uint m_coin;
		public void DataUpdated(object sender,int code)
		{
		}
		/// <summary>
		/// Board updates held back for cells that must first show their old content. Update applies
		/// them once f_UpdateTime runs out.
		/// </summary>
		List<PCustomDataType.PRuinGrid> m_UpdateList = new List<PCustomDataType.PRuinGrid>();
		private float f_UpdateTime;
		/// <summary>
		/// The single entry point for RuinMode messages. Each code casts param to its own message
		/// type and hands it to the matching update.
		/// </summary>
		public void DataUpdatedParam(object sender,int code, object param)
		{
			switch (code) 
			{
			case (int)RuinMode.DATAUPDATA.RuinInfo:
				UpdateRuinInfo(param as RuinInfoMsg_109_1);
				break;
			case (int)RuinMode.DATAUPDATA.RuinError:
				// Picks the message from the used and the gained goods. Item 20012 has its own
				// texts. Otherwise the used item's pop_prompt is formatted with the gained item's
				// name, or shown alone, and if no item was used the gained item's prompt is shown.
				RuinClickMsg_109_2 clickMsg = param as RuinClickMsg_109_2;
				SysRuinItemVo usedGoodsVo = Singleton<RuinMode>.Instance.GetGoods(clickMsg.useGoods);
				SysRuinItemVo gotGoodsVo = Singleton<RuinMode>.Instance.GetGoods(clickMsg.getGoods);
				if(usedGoodsVo != null)
				{
					// Using item 20012 gives specific messages for result ids 20001 and 20003.
					// gotGoodsVo is dereferenced here without a null check.
					if(usedGoodsVo.type==2 && usedGoodsVo.id == 20012)
					{
						if(gotGoodsVo.id == 20001)
						{
							MessageManager.Show(LanguageManager.GetWord("RuinView_400"));
						}
						else if(gotGoodsVo.id == 20003)
						{
							MessageManager.Show(LanguageManager.GetWord("RuinView_500"));
						}
						else
						{
							MessageManager.Show(string.Format(LanguageManager.GetWord("RuinView_600"),gotGoodsVo.name));
						}
					}
					else if(gotGoodsVo != null)
					{
						MessageManager.Show(string.Format(usedGoodsVo.pop_prompt,gotGoodsVo.name));
					}
					else
					{
						MessageManager.Show(usedGoodsVo.pop_prompt);
					}
				}
				else if(gotGoodsVo != null)
				{
					MessageManager.Show(gotGoodsVo.pop_prompt);
				}
				break;
			case (int)RuinMode.DATAUPDATA.RuinGrid:
				List<PCustomDataType.PRuinGrid> ruinGrids = (param as RuinGridUpdateMsg_109_3).gridList;
				Debug.Log("109-3----------------");
				UpdateRuinGrid(ruinGrids);
				break;
			case (int)RuinMode.DATAUPDATA.RuinAttr:
				UpdateRuinProperty(param as RuinAttrUpdateMsg_109_4);
				break;
			case (int)RuinMode.DATAUPDATA.RuinBag:
				// A bag-only update refreshes the goods pager without touching the board or the
				// labels.
				m_GoodsPageInfo.SetGoodsList((param as RuinBagUpdateMsg_109_5).goodsList);
				break;
			case (int)RuinMode.DATAUPDATA.RuinMonDamage:
				RuinMonDamageMsg_109_9 damageMsg = param as RuinMonDamageMsg_109_9;
				string damageText = "[ff0000]" +"-"+damageMsg.damage.ToString()+"[-]";
				// Damage text is placed over the hit cell, found by the same y * 6 + x index that
				// UpdateRuinGrid uses. Example: x 2, y 3 gives cell 20.
				Singleton<RuinPropView>.Instance.AddText(damageText,m_RuinItemList[damageMsg.y * RuinView.i_RuinCelX + damageMsg.x].gameobject.transform.position);
				Singleton<RuinPropView>.Instance.OpenView ();
				break;
			}
		}
	
		/// <summary>
		/// The reward pager is rebuilt from scratch for the given floor.
		/// </summary>
		public void UpdateReward(uint floor)
		{
			//取奖励
			RuinVo = Singleton<RuinMode>.Instance.GetRuinVo ((int)floor);
			m_RewardPageInfo.SetRewardList (RuinVo.pass_reward);
		}
		
		/// <summary>
		/// Full refresh: it caches the energy, hp, coin and remaining counts that Revive and
		/// UpdateRuinProperty compare against, then redraws the labels, rewards, bag and board in
		/// that order.
		/// </summary>
		public void UpdateRuinInfo(RuinInfoMsg_109_1 msg)
		{
			m_RuinInfo = msg;
			//left
			m_energy = msg.energy;
			m_hp = msg.hp;
			m_coin = msg.ruinCoin;
			m_remainTimes = msg.remainTimes;
			
			lab_current.text = msg.floor.ToString();
			lab_energy.text = msg.energy.ToString();
			lab_energy2.text = msg.energy.ToString();
			lab_rank.text  = msg.rankPos.ToString();
			lab_diff.text  = msg.diffFloor.ToString();
			lab_fight.text  = msg.fight.ToString();
			lab_hp.text  = msg.hp.ToString();
			lab_coin.text = msg.ruinCoin.ToString();
			lab_num.text =  msg.remainTimes.ToString();
			
			UpdateReward (msg.floor);
			//right
			m_GoodsPageInfo.SetGoodsList (msg.goodsList);
			//centre
			Debug.Log("109-11111111111");
			UpdateRuinGrid(msg.gridList);
			// Called last, so that a player who enters with zero energy or hp is prompted at once.
			Revive();
		}
		
		/// <summary>
		/// Keys: 1 energy, 2 fight, 3 hp, 4 remaining revives, 5 ruin coin. Energy and hp changes
		/// re-run Revive, and any other key is ignored.
		/// </summary>
		public void UpdateRuinProperty(RuinAttrUpdateMsg_109_4 msg)
		{
			switch (msg.key) 
			{
			case 1:
				lab_energy.text = msg.val.ToString();
				lab_energy2.text = msg.val.ToString();
				m_energy = msg.val;
				Revive();
				break;
			case 2:
				lab_fight.text = msg.val.ToString();
				break;
			case 3:
				//播放特效
				if(msg.val<m_hp)
				{
					// Only a drop in hp shows floating text over the head. Example: m_hp 100 and
					// val 70 show "-30". The cached value is updated afterwards so that the next
					// delta is correct.
					uint showVal = m_hp - msg.val;
					string damageText = string.Format("{0}-{1}","[ff0000]",showVal.ToString());
					Singleton<RuinPropView>.Instance.AddText(damageText,m_HeadPosObj.transform.position);
					Singleton<RuinPropView>.Instance.OpenView ();
				}
				lab_hp.text = msg.val.ToString();
				m_hp = msg.val;
				Revive();
				break;
			case 4:
				lab_num.text = msg.val.ToString();
				m_remainTimes = msg.val;
				break;
			case 5:
				// A rise in coin pops a gain message with the difference, for example 40 to 55
				// shows 15. A drop just updates the label.
				if(msg.val>m_coin)
				{
					MessageManager.Show(string.Format(LanguageManager.GetWord("RuinView_700"),(msg.val-m_coin)));
				}
				m_coin = msg.val;
				lab_coin.text = msg.val.ToString();
				break;
			}
		}

		/// <summary>
		/// Counts down the stair delay each frame. When it passes below zero, the held updates are
		/// applied with isUpdate true, so they are not held back again.
		/// </summary>
		public override void Update()
		{
			if (f_UpdateTime > 0) 
			{
				f_UpdateTime -= Time.deltaTime;
				if( f_UpdateTime < 0 )
				{
					UpdateRuinGrid(m_UpdateList,true);
					m_UpdateList.Clear();
				}
			}
			base.Update ();
		}

		/// <summary>
		/// Copies each server cell into its RuinGridItem and sets every cell to Off if locked, or
		/// Open if not. UpdateRuinGridItem then refines the open cells and reveals their
		/// neighbours.
		/// </summary>
		public void UpdateRuinGrid(List<PCustomDataType.PRuinGrid> ruinGrids, bool isUpdate=false)
		{
			foreach (var it in ruinGrids) 
			{
				RuinGridItem item = m_RuinItemList[it.y * RuinView.i_RuinCelX + it.x];
				//楼梯是隐藏的特例，要特殊处理翻动效果
				if(!isUpdate && !it.isLock)
				{
					// An unlocked cell currently holding config 20003 or 20004 keeps its old
					// configId for 0.5 s. Its other fields are copied now, and a copy with
					// configId 0 is queued so that Update clears it later.
					if(item.configId == 20003 || item.configId == 20004)
					{
						f_UpdateTime = 0.5f;
						PCustomDataType.PRuinGrid tempit = new PCustomDataType.PRuinGrid();
						tempit.isLock = it.isLock;
						tempit.isVisible = it.isVisible;
						tempit.configId = 0;
						tempit.buyTimes = it.buyTimes;
						tempit.monHp = it.monHp;
						tempit.monFight = it.monFight;
						tempit.x = it.x;
						tempit.y = it.y;
						m_UpdateList.Add(tempit);

						item.isLock = it.isLock;
						item.isVisible = it.isVisible;

						item.buyTimes = it.buyTimes;
						item.monHp = it.monHp;
						item.monFight = it.monFight;
						item.x = it.x;
						item.y = it.y;
						continue;
					}
				}
				// The normal path overwrites every field, including configId, straight from the
				// server.
				item.isLock = it.isLock;
				item.isVisible = it.isVisible;
				item.configId = it.configId;
				item.buyTimes = it.buyTimes;
				item.monHp = it.monHp;
				item.monFight = it.monFight;
				item.x = it.x;
				item.y = it.y;
			}

			// Every cell is reset here, so Lock and Visible from an earlier pass are recomputed
			// from lock flags and neighbours each time.
			foreach (var it in m_RuinItemList) 
			{
				if(it.isLock)
				{
					it.State = RuinItemState.Off;
				}
				else
				{
					it.State = RuinItemState.Open;
				}
			}
			UpdateRuinGridItem();
		}
		
		/// <summary>
		/// Returns true when a prompt or message was shown, so callers such as the bag slots stop
		/// their own action. Zero energy is checked before zero hp, and a revive already sent
		/// returns false at once.
		/// </summary>
		public bool Revive()
		{
			Debug.Log("Revive "+Singleton<RuinMode>.Instance.isSendRevive);
			if(Singleton<RuinMode>.Instance.isSendRevive)
			{
				return false;
			}
			if (m_energy <= 0) 
			{
				//判断扣费是否足够
				if(m_remainTimes <= 0 || GetPriceVo.diam.Length <= 10-m_remainTimes)
				{
					MessageManager.Show(LanguageManager.GetWord("RuinView_800"));
					return true;
				}
				// The price index is the number of revives used, 10 minus the remaining count.
				// Example: 8 remaining picks diam[2]. The guard above shows a message when no
				// revives are left or the array is too short.
				uint price = GetPriceVo.diam [10-m_remainTimes];
				string confirmText = string.Format (LanguageManager.GetWord("RuinView_1000"), price, m_remainTimes);
				ConfirmMgr.Instance.ShowOkCancelAlert (confirmText, string.Empty, () => {
					Singleton<RuinMode>.Instance.SendRevive (1);
				});
				return true;
			}
			else if (m_hp <= 0) 
			{
				//判断扣费是否足够
				if(m_remainTimes <= 0 || GetPriceVo.diam.Length <= 10-m_remainTimes)
				{
					MessageManager.Show(LanguageManager.GetWord("RuinView_1100"));
					return true;
				}
				// Same pricing as the energy case, but confirming sends SendRevive(0) instead of
				// 1.
				uint price = GetPriceVo.diam [10-m_remainTimes];
				string confirmText = string.Format (LanguageManager.GetWord("RuinView_1300"), price, m_remainTimes);
				ConfirmMgr.Instance.ShowOkCancelAlert (confirmText, string.Empty, () => {
					Singleton<RuinMode>.Instance.SendRevive (0);
				});
				return true;
			}
			return false;
		}


		/// <summary>
		/// 从隐藏节点出去的格子，四周格子可见
		/// </summary>
		public void UpdateRuinGridItem()
		{
			// Only unlocked cells and stair cells reveal neighbours. Empty and goods cells make
			// their four orthogonal locked Off neighbours Visible, and monsters make all eight
			// surrounding locked cells Lock.
			foreach (var it in m_RuinItemList) 
			{
				//最后开启的格子周围可见
				if(it.State == RuinItemState.Open || it.configId == RUIN_GOODSID_STAIR)
				{
					if(it.configId == 0)
					{
						SetGridRoundItem4(it .x,it.y);
					}
					//物品、怪物是区分开的
					else if( Singleton<RuinMode>.Instance.GetGoods(it.configId) == null)
					{
						// A config id with no goods entry is treated as a monster.
						it.State = RuinItemState.OpenMonster;
						SetGridRoundItem8(it .x,it.y);
					}
					else
					{
						it.State = RuinItemState.OpenGoods;
						SetGridRoundItem4(it .x,it.y);
					}
				}
			}
		}
		
		/// <summary>
		/// 开启四周格子
		/// </summary>
		private void SetGridRoundItem4(int x,int y)
		{
			// Each neighbour is bounds-checked against the 6×6 board. Example: at x 0, y 2 the
			// left neighbour is skipped, and up is index 6, right 13, down 18.
			int temIndex = 0;
			//上
			if (y > 0) 
			{
				temIndex = (y-1)* i_RuinCelX + x ;
				SetGridItemVisible(temIndex);
			}
			//左
			if (x > 0) 
			{
				temIndex = y * i_RuinCelX + x -1;
				SetGridItemVisible(temIndex);
			}
			//右
			if(x < i_RuinCelX-1)
			{
				temIndex = y * i_RuinCelX + x +1;
				SetGridItemVisible(temIndex);
			}
			//下
			if(y < i_RuinCelY-1)
			{
				temIndex = (y+1)* i_RuinCelX + x;
				SetGridItemVisible(temIndex);
			}
		}

		/// <summary>
		/// 开启周围8格
		/// </summary>
		private void SetGridRoundItem8(int x,int y)
		{
			// Covers the eight neighbours, clipped at the edges. Lock overrides Visible, and
			// SetGridItemVisible only changes Off cells, so a monster's Lock holds whatever order
			// the cells are processed in.
			int temIndex = 0;
			//上
			if (y > 0) 
			{
				if (x > 0) 
				{
					temIndex = (y-1)* i_RuinCelX + x -1;
					SetGridItemLock(temIndex);
				}
				temIndex = (y-1)* i_RuinCelX + x ;
				SetGridItemLock(temIndex);
				if (x < i_RuinCelX-1) 
				{
					temIndex = (y-1)* i_RuinCelX + x +1;
					SetGridItemLock(temIndex);
				}
			}
			//左
			if (x > 0) 
			{
				temIndex = y * i_RuinCelX + x -1;
				SetGridItemLock(temIndex);
			}
			//右
			if(x < i_RuinCelX-1)
			{
				temIndex = y * i_RuinCelX + x +1;
				SetGridItemLock(temIndex);
			}
			//下
			if(y < i_RuinCelY-1)
			{
				if (x > 0) 
				{
					temIndex = (y+1)* i_RuinCelX + x -1;
					SetGridItemLock(temIndex);
				}
				temIndex = (y+1)* i_RuinCelX + x ;
				SetGridItemLock(temIndex);
				if (x < i_RuinCelX-1) 
				{
					temIndex = (y+1)* i_RuinCelX + x +1;
					SetGridItemLock(temIndex);
				}
			}
		}
		
		
		private void SetGridItemLock(int index)
		{
			// Only locked cells change, and the stair is exempt, so an opened cell or the stair is
			// never greyed out by an adjacent monster.
			if (m_RuinItemList[index].isLock && m_RuinItemList[index].configId!=RUIN_GOODSID_STAIR) 
			{
				m_RuinItemList[index].State = RuinItemState.Lock;
			}
		}
		private void SetGridItemVisible(int index)
		{
			//开启过就不设置
			if (m_RuinItemList[index].isLock && m_RuinItemList[index].State == RuinItemState.Off) 
			{
				// Requiring Off means a cell already marked Lock by a monster stays Lock.
				m_RuinItemList[index].State = RuinItemState.Visible;
			}
		}

	}
}
