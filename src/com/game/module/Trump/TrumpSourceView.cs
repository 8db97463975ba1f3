/*
 * Shows where a trump's soul or other goods can be obtained: icon, name, description, a
 * bag-versus-need count for trumps, and three copy entries that open copy details. show(id) tries
 * the id as a trump and falls back to goods data, storing the item id to display before opening.
 * Init then builds both panels from those fields. While registered, goods and copy updates refresh
 * the matching panel. Close acts only when the close flag is set, which OnCloseClick does; the
 * info tween's finish also calls it.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace Com.Game.Module.Trump
{
	class TrumpSourceView : BaseView<TrumpSourceView>
	{
		private ItemContainer ic;
		private UILabel nameLabel;
		private UILabel txtDesc;
		private UILabel numLabel;
		private List<GameObject> fbList;
		private UIScrollView scrollView;
		private UIGrid grid;
		public TweenPlay play;

		private bool close = false;
		private SysItemVo currentItem;
		private SysTrumpVo currentTrump;
		private int itemId;

		public override string url { get { return "UI/Trump/TrumpSource.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
		public override ViewType viewType { get { return ViewType.CityView; } }
		public override bool isDestroy { get { return true; } }
		public override bool IsFullUI { get {return false; } }
		public override bool waiting { get { return true; } }
		public EventDelegate.Callback AfterOpenViewGuideDelegate = null;
		public Button OkButton = null;
		
		protected override void Init()
		{
			ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/top/item")).initContainer();
			nameLabel = NGUITools.FindInChild<UILabel>(gameObject, "info/top/name");
			txtDesc = NGUITools.FindInChild<UILabel>(gameObject, "info/top/dsc");
			NGUITools.SetActive(txtDesc, false);
			numLabel = NGUITools.FindInChild<UILabel>(gameObject, "info/fb/num");
			
			scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "info/fb/ScrollView");
			grid = NGUITools.FindInChild<UIGrid>(gameObject, "info/fb/ScrollView/Grid");
			fbList = new List<GameObject>();
			// The three copy slots are fixed grid children, filled for the current item by
			// TrumpLogic.SetFBInfo.
			fbList.Add(NGUITools.FindChild(gameObject, "info/fb/ScrollView/Grid/1"));
			fbList.Add(NGUITools.FindChild(gameObject, "info/fb/ScrollView/Grid/2"));
			fbList.Add(NGUITools.FindChild(gameObject, "info/fb/ScrollView/Grid/3"));
			NGUITools.FindInChild<Button>(fbList[0], string.Empty).onClick = OnFbClick;
			NGUITools.FindInChild<Button>(fbList[1], string.Empty).onClick = OnFbClick;
			NGUITools.FindInChild<Button>(fbList[2], string.Empty).onClick = OnFbClick;

			play = NGUITools.FindInChild<TweenPlay>(gameObject, "info");
			EventDelegate.Add(play.onFinished, new EventDelegate.Callback(Close));

			NGUITools.FindInChild<UIWidgetContainer>(gameObject, "mask").onClick = OnCloseClick;
			OkButton = NGUITools.FindInChild<Button>(gameObject, "info/button");
			OkButton.onClick = OnCloseClick;

			// These read itemId and currentTrump or currentItem, so show must set them before the
			// view opens.
			SetItemInfo();
			SetFBInfo();

			// A guide callback set before Init is added to the tween's finish and then cleared, so
			// a later Init doesn't add it again.
			if(AfterOpenViewGuideDelegate != null)
			{
				EventDelegate.Add(play.onFinished, AfterOpenViewGuideDelegate);
				AfterOpenViewGuideDelegate = null;
			}
		}

		public void show(uint id)
		{
			close = false;
			SysTrumpVo trump = BaseDataMgr.instance.GetSysTrump(id);
			if(trump == null)
			{
				// An id with no trump entry is looked up as plain goods, and its own id is the one
				// shown.
				SysItemVo item = BaseDataMgr.instance.getGoodsVo(id);
				this.currentItem = item;
				this.currentTrump = null;
				this.itemId = item.id;
			}
			else
			{
				this.currentItem = null;
				this.currentTrump = trump;
				// For a trump, the shown item is its soul item, not the trump itself.
				this.itemId = trump.soul_id;
			}
			this.OpenView();
		}

		private void SetItemInfo()
		{
			SysItemVo sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemId);

			ic.setGoods((uint)itemId, 0, true);
			ic.updateGoodsSprite();
			int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)itemId);
			if(this.currentTrump != null)
			{
				txtDesc.text = this.currentTrump.desc;
				com.game.vo.TrumpVo trumpVo = Singleton<TrumpMode>.Instance.GetTrumpByTrumpId(this.currentTrump.id);
				int need = 0;
				// An owned trump's need depends on its current evolution, while an unowned one
				// uses evolution 0. For example, 3 held and 5 needed shows (3/5) in red.
				if(trumpVo != null)
				{
					this.nameLabel.text = trumpVo.Name;
					need = TrumpLogic.GetNeedStone(trumpVo.trumpId, trumpVo.pTrump.evolution, true);
				}
				else
				{
					this.nameLabel.text = this.currentTrump.name;
					need = TrumpLogic.GetNeedStone(this.currentTrump, 0, false);
				}
				NGUITools.SetActive(numLabel, true);
				numLabel.text = string.Format(count < need ? "[ff0000]{0}[-]" : "[279800]{0}[-]", "(" + count + "/" + need + ")");
			}
			else
			{
				Singleton<ItemManager>.Instance.InitItem(NGUITools.FindChild(gameObject, "info/top"), (uint)itemId);
				this.nameLabel.text= this.currentItem.name;
				txtDesc.text = this.currentItem.desc;
				NGUITools.SetActive(numLabel, false);
			}
		}

		private void SetFBInfo()
		{
			TrumpLogic.SetFBInfo(this.fbList, this.itemId, this.FindInChild<UILabel>("info/fb/tips"), this.OnFbClick);
            this.scrollView.ResetPosition();
            this.grid.Reposition();
		}

		private void OnFbClick(GameObject obj)
		{
			// Copy entries are identified by GameObject name, which must parse as an unsigned
			// integer or uint.Parse throws.
			uint id = uint.Parse(obj.name);
			if (Singleton<CopyControl>.Instance.IsCopyOpened(id))
			{
				Singleton<CopyView>.Instance._isShowMoney = false;
				Singleton<CopyControl>.Instance.OpenCopyDetailsView(id);
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("TrumpSourceView_100"), MessageManager.ShowType.NORMAL);
			}
		}

		private void OnCloseClick(GameObject obj)
		{
			close = true;
			this.Close();
		}

		private void Close()
		{
			if(close)
			{
				this.CloseView();
			}
		}

		protected override void HandleAfterOpenView()
		{
			// Fits the 540-high layout to a 960-wide reference, computed in int arithmetic. At
			// 2340x1080, viewh is 443, scale is (443-35)/540 ≈ 0.756 and y becomes -(540-443+35)/2
			// = -66. At 1920x1080, viewh is 540, scale ≈ 0.935 and y is -17.5. A 4:3 screen gives
			// 720, so scale caps at 1 and y stays.
			float viewh = 960 * Screen.height / Screen.width;
			//540-505
			float scale = (viewh - 35) / 540;
			scale = Mathf.Min(scale, 1f);
			gameObject.transform.localScale = new Vector3(scale, scale, scale);
			Vector3 v = gameObject.transform.localPosition;
			if(scale < 1)
			{
				v.y = -(540 - viewh + 35) / 2f;
			}
			gameObject.transform.localPosition = v;
		}

		protected override void HandleBeforeCloseView()
		{
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
			Singleton<CopyMode>.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler()
		{
			Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<CopyMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		public override void DataUpdated(object sender, int code)
		{
			// Goods changes refresh only on code 1, while any copy-data change refreshes the copy
			// entries.
			if(sender == (object)Singleton<GoodsMode>.Instance && code == 1)
			{
				this.SetItemInfo();
			}
			else if(sender == (object)Singleton<CopyMode>.Instance)
			{
				this.SetFBInfo();
			}
		}

		public override void CloseView()
		{
			// Clearing the flag keeps a later tween finish from closing the view once it is
			// reopened.
			close = false;
			base.CloseView();

		}

		public override void Destroy()
		{
			base.Destroy();
		}
	}
}
