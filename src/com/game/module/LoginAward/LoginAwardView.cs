/*
 * Shows a monthly sign-in reward panel: a grid of up to 30 daily reward cells, a four-step
 * milestone bar at the bottom and a rotatable pet model built from the day-seven reward. Init
 * reads the current sign-in cycle from LoginAwardMode and builds the cells from SysSignVo rows.
 * HandleAfterOpenView requests fresh sign-in info and loads the model. When LoginAwardMode raises
 * dataUpdated, updateSignHandler stores the signed-day count in times and the status in
 * currentState, which the cell-marking, tip and click methods all use as indexes. Clicking a
 * highlighted cell asks LoginAwardMode for the award, and the later reward event shows what was
 * received.
 */
using com.game.data;
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using com.game.manager;
using Confirm = com.game.Public.Confirm;
using System;
using Proto;
using com.u3d.bases.display;
using Com.Game.Module.Tips;
using Com.Game.Module.Trump;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using com.u3d.bases.display.character;
using com.game.utils;

namespace com.game.module.LoginAward
{
	public class LoginAwardView : BaseView<LoginAwardView>
	{
		//总共签到天数
		public const byte signAwardDayMax = 28;
		private UILabel currentMonthLabel;
		private UILabel petName;
		private UIScrollView scrollView;
		private UIGrid signItemGrid;
		//天数格子

		private GameObject signItem;
		private UISprite spriteOutGlow;
		private UISlider slider;
		private UILabel txtSlider;
		/// <summary>
		/// One ItemContainer per day cell, index 0 being day one; filled once and reused on every
		/// refresh.
		/// </summary>
		private List<ItemContainer> signItemContainerList;
		/// <summary>
		/// Signed-day count from LoginAwardMode.SignDay, set on each UPDATE_SIGN; the marking and
		/// tip methods use times - 1 for status 1 and times for status 2 as cell indexes.
		/// </summary>
		private byte times;
		/// <summary>
		/// Sign status from the last GiftSignInfoMsg_29_3; the code acts on 1, 2 and 3 and reads it
		/// again when the award arrives.
		/// </summary>
		public int currentState;
		/// <summary>
		/// Cell last clicked while highlighted; the award event reads its goods and count to build
		/// the reward alert.
		/// </summary>
		private ItemContainer currentSignItem;

		public Button btn_close;

		public override string url
		{
			get { return "UI/LoginAward/LoginAwardView.assetbundle"; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

		protected override void Init()
		{
			// initData must run first because initView and initBottomGrid read trumpModelVo and
			// sysPetItem, and setEverySignItemInfo needs the list and grid that initView creates.
			initData();
			initView();
			setEverySignItemInfo();
			
		}
		SpinWithMouse modelSpin;

		/// <summary>
		/// 初始化数据 
		/// </summary>
		private void initData()
		{

			// The time field of this row is the current cycle, and each cycle spans 30 consecutive
			// ids. Example: time 2 gives id_7 = (2 - 1) * 30 + 7 = 37, the seventh day of that
			// cycle.
			SysSignVo record =  BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times);
			uint id_7 = (uint)((record.time - 1) *30+ 7);

			//第七天的奖励
			uint item = (uint)StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysSignVo>(id_7).goods)[0];
			//第七天的宠物
			uint petId =(uint)StringUtils.GetStringToInt(BaseDataMgr.instance.GetDataById<SysItemVo>(item).other)[0];
			// The reward item's other field gives the pet id, and its icon is reused for all four
			// bottom cells.
			sysPetItem = BaseDataMgr.instance.GetDataById<SysItemVo>(item);
			trumpModelVo = TrumpLogic.CreateTrumpVo(petId);
		}
		SysItemVo sysPetItem;
		TrumpVo trumpModelVo;
		/// <summary>
		/// 界面初始化
		/// </summary>
		private void initView()
		{
			btn_close = FindInChild<Button>("btn_close");
			btn_close.onClick = (obj) => CloseView();
			currentMonthLabel = FindInChild<UILabel>("currentMonthLabel");
			scrollView = FindInChild <UIScrollView>("content");
			signItemGrid = FindInChild<UIGrid>("content/grid");
			signItemContainerList = new List<ItemContainer>();
			signItem = FindChild("content/grid/item_0");
			modelSpin=FindInChild<SpinWithMouse>("right/modebg");
			slider = FindInChild<UISlider>("bottom/slider");
			slider.value = 0.0f;
			txtSlider = slider.gameObject.FindInChild<UILabel>("label");
			txtSlider.text = string.Empty;

			// The template gets an ItemContainer before it is hidden, so the clones made by
			// NGUITools.AddChild already carry one, and AddMissingComponent returns that one
			// instead of adding a second.
			ItemContainer itemContainer = signItem.AddComponent<ItemContainer>();
			signItem.SetActive(false);

			initBottomGrid();
			this.FindInChild<UILabel>("right/petName").text = string.Format("[FED600]{0}[-]", trumpModelVo.Name);
		}

		private void initBottomGrid()
		{
			// Four milestone cells named 1 to 4 in the hierarchy; i also picks the frame color and
			// the SingView.bottom text, and only the first text includes the pet name.
			for (int i = 1; i <= 4; i++)
			{
				UISprite tempIcon = this.FindInChild<UISprite>("bottom/Grid/" + i + "/icon");
				UISprite tagColor = this.FindInChild<UISprite>("bottom/Grid/" + i + "/pzk");
				UILabel txt = this.FindInChild<UILabel>("bottom/Grid/" + i + "/txt");
				tempIcon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("CommonIcon");
				tempIcon.spriteName = sysPetItem.icon.ToString();
				tagColor.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(i);
                if (i == 1)
                {
                    txt.text = LanguageManager.GetWord("SingView.bottom1", trumpModelVo.Name);
                }
                else
                {
                    txt.text = LanguageManager.GetWord("SingView.bottom" + i);
                }
                // Each cell previews the pet on its own ShallowCopy of pTrump, with star 1 for the
                // first cell and 10 * i for the rest, giving 1, 20, 30 and 40; the tooltip on each
                // cell shows that copy.
                PCustomDataType.PTrump pt = trumpModelVo.pTrump.ShallowCopy();
                int star = 0;
                if (i != 1)
                {
                    star = 10 * i;
                }
                else
                {
                    star = i;
                }
                TrumpMode.SetPTrumpInfo(pt, star, i);
                TipsManager.Instance.regisetTipsByTrump(pt, this.FindInChild<Button>("bottom/Grid/" + i), PopupRule.A_AutoRule);
			}
		}


        protected override void HandleAfterOpenView()
        {
            loadTrumpModel();
			// updateSignHandler handles the UPDATE_SIGN event that carries the sign-in info this
			// requests.
			Singleton<LoginAwardMode>.Instance.ApplySignInfo ();
			// Screen.height and Screen.width are ints, so 960 * height / width is integer division
			// before the float conversion. Example: 1920x1080 gives 540, so f = (540 - 35) / 540 ≈
			// 0.935; wider screens shrink the panel further, and taller ones are capped at scale
			// 1.
			float height = 960 * Screen.height / Screen.width;
			
			float f = ((height-35)/540);
			f = Mathf.Min(f,1f);
			gameObject.transform.localScale = new Vector3(f,f,f);
			Vector3 v3 = gameObject.transform.localPosition;
			v3.y = -10;
			gameObject.transform.localPosition = v3;
        }


		protected override void HandleBeforeCloseView()
		{
			destoryMode();		 
		}

		/// <summary>
		/// 设置tips
		/// </summary>
		private void setTips()
		{
			// Status 3 opens the tooltip for the current row's first goods id on the cell at times
			// - 1. Statuses 1 and 2 clear onPress on the cell they highlight, times - 1 and times.
			// For these indexes times must be at least 1 for statuses 1 and 3, and below the cell
			// count for status 2.
			if (currentState == 3)
			{
				SysSignVo record = BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times);
				string[] tempStringValue = StringUtils.GetValueListFromString(record.goods, ',');
				uint goodId = uint.Parse(tempStringValue[0]);
                TipsManager.Instance.openTipsByGoodsId(goodId, signItemContainerList[times - 1], PopupRule.A_AutoRule, null);
			}
			else if (currentState == 1)
			{
				signItemContainerList[times - 1].onPress = null;
			}
			else if (currentState == 2)
			{
				signItemContainerList[times].onPress = null;
			}
        }
        

		/// <summary>
		/// 设置底部奖励格子
		/// </summary>
		private void setBottomGrid()
		{
			byte signDay = Singleton<LoginAwardMode>.Instance.SignDay;
			bool gray;
			for (int i = 1; i <= 4; i++)
			{
				// Cell i counts as reached once signDay reaches 7 * i. With signDay 15, cells 1
				// and 2 (7 and 14) turn gray and show their get tag, while cells 3 and 4 do not.
				gray = signDay >= i * 7;
				UISprite icon = this.FindInChild<UISprite>("bottom/Grid/"+i+"/icon");
				UISprite tagGet =  this.FindInChild<UISprite>("bottom/Grid/" + i + "/get");
				icon.IsGray = gray;
				NGUITools.SetActive(tagGet, gray);
			}

		}

		/// <summary>
		/// 设置当前月信息
		/// </summary>
		private void setCurrentMonthDay()
		{
		}


		/// <summary>
		/// 设置每天的签到信息
		/// </summary>
		private void setEverySignItemInfo()
		{
			// Cells are cloned only on the first call; later refreshes reuse them and only rewrite
			// their content.
			if (signItemContainerList.Count <= 0)
			{
				for (int i = 0; i < 30; i++)
				{
					GameObject tempItem = NGUITools.AddChild(signItemGrid.gameObject, signItem.gameObject);
					ItemContainer tempItemContainer = NGUITools.AddMissingComponent<ItemContainer>(tempItem);
					signItemContainerList.Add(tempItemContainer);
					tempItemContainer.SetNumStroke(UILabel.Effect.Outline, Color.black);
				}
			}
		    // Holds the time field of the current row, the cycle number, which offsets every row
		    // id below.
		    byte signDay = (byte)BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times).time;
			for (int i = 0; i < signItemContainerList.Count; i++)
			{
				ItemContainer tempItemContainer = signItemContainerList[i];
				
				tempItemContainer.SetActive(true);
				// The two-digit name 00 to 29 is the cell index; signItmeOnClick and GetVipValue
				// parse it back, so they depend on this format.
				tempItemContainer.name = string.Format("{0:D2}", i);
				// Cell i shows row i + 1 + (cycle - 1) * 30, so cell 0 of cycle 1 is id 1 and cell
				// 29 of cycle 2 is id 60. Cells without a row are hidden, so a cycle with fewer
				// rows shows fewer cells.
				SysSignVo signVo = BaseDataMgr.instance.GetDataById<SysSignVo>((uint) (i + 1 + (signDay-1) * 30));
				if (signVo != null)
				{
					setEveryItemInfo(tempItemContainer, signVo);
				}
				else
				{
					tempItemContainer.SetActive(false);
				}
			}
			scrollView.ResetPosition();
			//水平方向位移是x y  为0 但是这里就算是非0 也是无效的 因为没有得到实际的布局
			signItemGrid.Reposition();
		}

		/// <summary>
		/// 设置物品的绘制 VIP标志
		/// </summary>
		/// <param name="signItemContainer"></param>
		/// <param name="signVo"></param>
		private void setEveryItemInfo(ItemContainer signItemContainer,SysSignVo signVo)
		{
			// goods is read as goodId,count; uint.Parse and int.Parse throw if a part is missing
			// or not numeric.
			string value = StringUtils.GetValueString(signVo.goods);
			string[] tempStringValue = StringUtils.GetValueListFromString(value, ',');
			uint goodId = uint.Parse(tempStringValue[0]);
			int  count = int.Parse(tempStringValue[1]);
			signItemContainer.initContainer();
			signItemContainer.setGoods(goodId, 0, true);
			signItemContainer.setItemCount((uint)count, true, false);
			signItemContainer.updateGoodsSprite();

			setEveryItemTag(signItemContainer,signVo, count);
			signItemContainer.onClick = signItmeOnClick;
			UISprite outGlow = signItemContainer.gameObject.FindInChild<UISprite>("outGlow");
			UISprite tipsSprite = signItemContainer.gameObject.FindInChild<UISprite>("getTag");
			UISprite maskTag = signItemContainer.gameObject.FindInChild<UISprite>("maskTag");
			// Every marker starts hidden; setTagState later turns them on for the cells matching
			// times and currentState.
			NGUITools.SetActive(outGlow, false);
			NGUITools.SetActive(maskTag, false);
			NGUITools.SetActive(tipsSprite, false);
		}

		/// <summary>
		/// 刷新vip 标记
		/// </summary>
		/// <param name="itemContainer"></param>
		/// <param name="signVo"></param>
		/// <param name="count"></param>
		private void setEveryItemTag(ItemContainer itemContainer,SysSignVo signVo, int count)
		{
			Transform vipTagTrans = itemContainer.gameObject.FindInChild<Transform>("vipTag");
			UILabel vipLabel = itemContainer.gameObject.FindInChild<UILabel>("vipTag/vipNum");
			// A vip of 0 means the day has no VIP condition; otherwise the badge shows V, the
			// level and a localized suffix.
			if (signVo.vip != 0)
			{
				vipTagTrans.gameObject.SetActive(true);
				vipLabel.text = "V" +signVo.vip+LanguageManager.GetWord("LoginAwardView_100");
			}
			else
			{
				vipTagTrans.gameObject.SetActive(false);
				vipLabel.text = string.Empty;
			}
		}


		/// <summary>
		/// item的点击事件 领取物品
		/// </summary>
		/// <param name="go"></param>
		private void signItmeOnClick(GameObject go)
		{
			ItemContainer currtenContainer = go.GetComponent<ItemContainer>();
			uint itemId = currtenContainer.GoodsId;
			int  currentContainerIndex = int.Parse(currtenContainer.name);
			GameObject selectGameObj = currtenContainer.gameObject;
			UISprite selectEffGo =  selectGameObj.FindInChild<UISprite>("outGlow");
			int vip = GetVipValue(currtenContainer);
			// Only the status 1 cell at times - 1 is gated. If the player's vip is below that
			// row's requirement, an alert is shown and no claim is sent.
			if (times == currentContainerIndex +1 && currentState == 1 && MeVo.instance.vip<vip)
			{
				string msg = LanguageManager.GetWord("LoginAwardView_200") + "[ff0000]VIP"+ vip + "[-]" +LanguageManager.GetWord("LoginAwardView_300");
				Confirm.ConfirmMgr.Instance.ShowOkAlert(msg,"OK",null,string.Empty);
				return;
			}
			// The outGlow marker doubles as the claim flag: only cells that setTagState has lit
			// send the award request, and other clicks do nothing.
			if(selectEffGo.gameObject.activeSelf)
			{
				getOnClick();
				currentSignItem = currtenContainer;
			}
		}

		private int GetVipValue(ItemContainer item) {
			SysSignVo current = BaseDataMgr.instance.GetDataById<SysSignVo>(Singleton<LoginAwardMode>.Instance.signInfo.times);
			// Rebuilds the row id from the cell name the same way setEverySignItemInfo does, so it
			// returns the vip of the row shown in that cell.
			SysSignVo record = BaseDataMgr.instance.GetDataById<SysSignVo>((uint)(int.Parse(item.name) + 1 + (current.time - 1) * 30));
			return record.vip;
		}


		/// <summary>
		/// 领取的事件.
		/// </summary>
		private void getOnClick()
		{
			Singleton<LoginAwardMode>.Instance.ApplyGetSignAward();
		}

		/// <summary>
		/// 设置过期的item 的底框和选中框
		/// </summary>
		private void setOverDueItem()
		{
			// Marks each cell before times as done, with the glow off and the get tag and mask on.
			// This runs before setAfterItem, so setAfterItem can light the cell at times - 1
			// again.
			for (int i = 0; i < times; i++)
			{
				ItemContainer itemContainer = signItemContainerList[i];
				bool tempState = false;
				setTagState(itemContainer, tempState);
			}
		}

		/// <summary>
		/// 设置当前时间的item的选中框和箭头
		/// </summary>
		private void setCurrentNextItem()
		{
			if (currentState == 2)
			{
				ItemContainer itemContainer = signItemContainerList[times];
				bool tempState = true;

				setTagState(itemContainer, tempState);
			}


		}

		/// <summary>
		///  设置当前时间后的item的选中框和箭头
		/// </summary>
		private void setAfterItem()
		{
			if (currentState == 1)
			{
				ItemContainer itemContainer = signItemContainerList[times - 1];
				bool tempState = true;
				setTagState(itemContainer, tempState);
			}
		}

		/// <summary>
		/// 设置当前格子的状态 选中框 箭头框  遮罩层
		/// </summary>
		/// <param name="signItemContainer"></param>
		/// <param name="state"></param>
		private void setTagState(ItemContainer signItemContainer, bool state, bool addTips = true)
		{
			GameObject curentObj = signItemContainer.gameObject;
			UISprite outGlow = curentObj.FindInChild<UISprite>("outGlow");
			UISprite tempgetTag = curentObj.FindInChild<UISprite>("getTag");
			UISprite tempMaskTag = curentObj.FindInChild<UISprite>("maskTag");
			// The glow is always shown opposite the get tag and mask pair.
			NGUITools.SetActive(outGlow, state);
			NGUITools.SetActive(tempgetTag, !state);
			NGUITools.SetActive(tempMaskTag, !state);
			// The effect is attached once per glow sprite, even when state is false; later calls
			// find the child and skip loading.
			if(outGlow && outGlow.transform.childCount == 0)
			{
				//特效播放
				GameObject effObj = NGUITools.AddChild(outGlow.gameObject);
				string url = UrlUtils.GetUIEffectUrl("30039");
				com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(url, 
				                                                             (GameObject effectPrefab) => 
				                                                             {
					// The callback checks IsOpened, so no effect is instantiated if the view has
					// closed by the time the prefab loads.
					if(IsOpened && effectPrefab != null)
					{
						GameObject go = GameObject.Instantiate(effectPrefab) as GameObject; 
						com.game.module.effect.CommonEffectControler.DoGameObject(go, url);
						go.SetActive(false);
						// The local scale is saved before reparenting and restored after it, so
						// the prefab keeps its own scale under the glow.
						Vector3 scale = go.transform.localScale;
						go.transform.parent = effObj.transform;
						go.transform.localPosition = Vector3.zero;
						go.transform.localScale = scale;
						go.transform.localEulerAngles = Vector3.zero;
						go.SetActive(true);
					}
				}, null, true, true,false);
			}
		}

        public override void RegisterUpdateHandler()
        {
			// Pairs with CancelUpdateHandler; every sign-in update reaches the view through
			// updateSignHandler.
			Singleton<LoginAwardMode>.Instance.dataUpdated += updateSignHandler;
            
        }

        public override void CancelUpdateHandler()
        {
			Singleton<LoginAwardMode>.Instance.dataUpdated -= updateSignHandler;          
        }

        /// <summary>
        ///处理签到成功之后的事件分发 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
		private void updateSignHandler(object sender, int code)
        {

			if (code == Singleton<LoginAwardMode>.Instance.UPDATE_SIGN)
            {

				Proto.GiftSignInfoMsg_29_3 signInfo = Singleton<LoginAwardMode>.Instance.signInfo;
                setCurrentMonthDay();
                // Order matters: the cells are rebuilt first, which hides every marker, and then
                // times and currentState are set before the marking, tip and milestone steps that
                // read them.
                setEverySignItemInfo();
				times = Singleton<LoginAwardMode>.Instance.SignDay;
				currentState = signInfo.status;
                setOverDueItem();
                setCurrentNextItem();
                setAfterItem();
                setTips();
                setBottomGrid();
                // Example: times 10 gives the label 10/28 and a slider value of 10 / 28 ≈ 0.36;
                // the label count is capped at 28.
                txtSlider.text = string.Format("{0}/{1}",Math.Min(times,signAwardDayMax), signAwardDayMax);
                slider.value = (float)times / signAwardDayMax;
                SetScrollViewPos();
            }
			else if (code == Singleton<LoginAwardMode>.Instance.UPDATE_GETSIGNREAWARD)
            {
                // currentSignItem is set only by a click on a highlighted cell; without one, no
                // reward alert is shown.
                if(currentSignItem!=null)
                {
                    int vip = GetVipValue(currentSignItem);
                    ulong count = currentSignItem.itemCount();
                    uint goodid = currentSignItem.GoodsId;
					// The count doubles only when the row has a VIP condition, the player meets it
					// and the status is 2. That status comes from the last UPDATE_SIGN, because
					// this branch does not update currentState.
					if(vip > 0 && MeVo.instance.vip >= vip && currentState == 2)
					{
						count = count * 2;
					}
					
					Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(goodid, count);
					Singleton<CommonNewItemsAlertView>.Instance.addComplete(0);
                }
                // Refreshes the milestones and tips using the times and currentState from the last
                // UPDATE_SIGN.
                setBottomGrid();
                setTips();
            }
        }

        private void SetScrollViewPos()
        {
			// Number of grid rows needed to reach the cell after the signed days. For example,
			// SignDay 20 with 5 per line gives ceil(21 / 5) = 5 rows. Past 3 rows, the content
			// scrolls by (rows - 2) cell heights, which is 3 in this example.
			int coloumn = Mathf.CeilToInt((Singleton<LoginAwardMode>.Instance.SignDay + 1) / (signItemGrid.maxPerLine * 1f));
            if (coloumn > 3)
            {
                int total = (int)((coloumn - 3 + 1) * signItemGrid.cellHeight);
                Vector2 clipOffset = scrollView.panel.clipOffset;
                Vector3 scrollPos = scrollView.transform.localPosition;
                // Moving the transform up and the clip offset down by the same amount scrolls the
                // content while the visible clip region stays in place.
                scrollPos.y += total;
                clipOffset.y -= total;
                scrollView.panel.clipOffset = clipOffset;
                scrollView.transform.localPosition = scrollPos;
            }
        }
		public override void Clear()
		{
			destoryMode();
			base.Clear();
			
		}
		
		private void destoryMode()
		{
			
			// Called on open, close and clear; once the model is disposed and nulled, repeated
			// calls do nothing further.
			if(petDisplay != null)
			{
				petDisplay.Dispose();
				petDisplay = null;
			}	
		}
		
		private void loadTrumpModel()
		{
			destoryMode();
			// Subscribing before CreatePet puts the callback in place whenever the model finishes
			// loading, even during CreatePet itself.
			trumpModelVo.ModelLoadCallBack+=onTrumpModelLoadBack;
			PetDisplay.CreatePet(trumpModelVo);
		}

        private void onTrumpModelLoadBack(BaseDisplay go)
		{
			// A model that arrives after the view has closed is disposed at once.
			if(!this.IsOpened)
			{
				go.Dispose();
				return ;
			}
			
			trumpModelVo.ModelLoadCallBack-=onTrumpModelLoadBack;
			// Only the first loaded model is kept and set up.
			if(petDisplay==null)
			{
				petDisplay=(PetDisplay)go;
				setModel();	
			}
		}

		PetDisplay petDisplay;


		private void setModel()
		{
			
			// The spin control turns the model's first child. show_angle sets its facing on the y
			// axis, and model_radio times the display scale from TrumpView sets its size.
			modelSpin.target =petDisplay.GoBase.transform.GetChild(0);
			modelSpin.speed = 3f;
			float trueScale=TrumpView.ModelDisplayScale(((TrumpVo)petDisplay.GetVo()).trumpId);
			petDisplay.GoBase.transform.parent = FindChild("right/modeContianer").transform;
			petDisplay.GoBase.transform.localPosition = Vector3.zero;
			petDisplay.GoBase.transform.localRotation =Quaternion.Euler( petDisplay.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
			petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio*trueScale, trumpModelVo.SysTrump.model_radio*trueScale, trumpModelVo.SysTrump.model_radio*trueScale);
			NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
			petDisplay.BoxCollider.enabled = false;
			
		}
		
	}
}
