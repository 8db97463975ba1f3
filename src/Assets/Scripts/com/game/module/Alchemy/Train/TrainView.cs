/*
 * Drives the equipment training panel. Picking an equipped item in SimpleEquipList stores the
 * selection and redraws name, level, level cap, per-attribute progress rows, buttons and cost.
 * Button clicks send requests through TrainControl, and update events from TrainMode, RoleMode and
 * GoodsMode trigger redraws. Once every attribute reaches the level limit, training and saving
 * give way to a gold-paid upgrade; before that, training costs material, which can be bought
 * automatically. Auto mode repeats training or upgrading from Update every half second. It stops
 * when toggled off, when the selection changes, or when gold or material runs short, and at the
 * last level.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Waiting;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.Mall;
using Com.Game.Module.Role;
using PCustomDataType;
using Assets.Scripts.com.game.module.Role.Equip;
using Proto;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.Alchemy.Target;
using com.game;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;

/** 装备炼制 **/
namespace Assets.Scripts.com.game.module.Alchemy.Train
{
	internal class TrainView:BaseView<TrainView>
	{
		private ItemContainer equipIcon;
		public Button btnTrain;
		public Button btnAutoAtain;
		public Button btnSave;
		private Button btnUpgrade;
		private UILabel equipName;
		private UILabel itemCount;
		private UILabel gold;
		private GameObject itemContainer;
		private GameObject goldContainer;
		private GameObject autoBuyGo;
		/// <summary>
		/// This starting item id only feeds the first icon. updateItemCount replaces it with
		/// grow_cost[0] of the current level, and doEquipTrain counts this same id in the bag.
		/// </summary>
		private uint costItemId = 111130;
		/// <summary>
		/// The selected item and its slot stay null until the first pick in the equipment list;
		/// several handlers return early while they are null.
		/// </summary>
		private PGoods curSelectEquip;
		private PEquipPos curSelectEquipPos;
		private UIWidgetContainer rules;
		/// <summary>
		/// One row per possible growth attribute. Rows past the item's attribute count are hidden.
		/// </summary>
		private List<GameObject> progressObjs;
		private UILabel curTrainLevel, curZhizhiMax;
		private UISprite icon;
		private UIToggle autoBuy;
		public TrainView()
		{}
		public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
		/// <summary>
		/// RulesView also uses this id to pick which rules to show.
		/// </summary>
		public override int panelID { get { return 260; } }
		protected override void Init()
		{
			equipIcon = NGUITools.AddMissingComponent<ItemContainer>(FindChild("info/equipInfo/icon")).initContainer();
			equipName = FindInChild<UILabel>("info/equipInfo/equipName");
			itemCount = FindInChild<UILabel>("info/item/num");
			gold = FindInChild<UILabel>("info/gold/num");
			curTrainLevel = FindInChild<UILabel>("info/equipInfo/trainlevel");
			curZhizhiMax = FindInChild<UILabel>("info/equipInfo/zhizhimax");
			itemContainer = FindChild ("info/item");
			goldContainer = FindChild ("info/gold");
			autoBuyGo = FindChild ("info/autoBuy");

			itemCount = FindInChild<UILabel>("info/item/num");
			gold = FindInChild<UILabel>("info/gold/num");

			autoBuy = FindInChild<UIToggle>("info/autoBuy");
			// The toggle writes straight into TrainMode, so the choice is kept when the panel is
			// closed and reopened.
			autoBuy.value = Singleton<TrainMode>.Instance.AutoBuyItem;
			autoBuy.onStateChange = isOn =>{
				Singleton<TrainMode>.Instance.AutoBuyItem = isOn;
			};
			FindInChild<UIWidgetContainer>("info/target").onClick = o => {
				Singleton<EquipTargetView>.Instance.OpenView(EquipTargetView.TargetType.Train);
			};
			rules = FindInChild<UIWidgetContainer>("info/equipInfo/rule");
			rules.onClick = (GameObject go) => {
				RulesView.instance.ShowWindow(panelID);
			};
			
			btnTrain = FindInChild<Button>("info/btn_train");
			btnTrain.onClick = onTrainClicked;
			btnSave = FindInChild<Button>("info/btn_save");
			btnSave.onClick = onSaveClicked;
			btnUpgrade = FindInChild<Button>("info/btn_up");
			btnUpgrade.onClick = onUp;
			btnAutoAtain = FindInChild<Button> ("info/btn_auto_train");
			btnAutoAtain.onClick += onAutoTrainClicked;

			icon = FindInChild<UISprite> ("info/item/icon");
			icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId (costItemId);
			icon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo> (costItemId).icon.ToString();
			progressObjs = new List<GameObject> ();
			// The rows are found by the names progress0 to progress3, so at most four growth
			// attributes can be shown.
			for(int i=0;i<4;i++){
				progressObjs.Add(FindChild ("info/equipInfo/progress"+i));
			}
		}

		protected override void HandleAfterOpenView()
		{
			// Auto mode never carries over into a new opening of the panel.
			isAuto = false;
			// With no cached list, this asks the server and shows the overlay. The reply's update
			// event then reaches setEquipInfo through DataUpdateTrain.
			if (Singleton<TrainMode>.Instance.TrainList == null) {
				Singleton<TrainControl>.Instance.trainAttrs(0);
				Singleton<WaitingView>.Instance.OpenView();
			} else {
				setEquipInfo();
			}
		}

		/// <summary>
		/// Every += here needs a matching -= in CancelUpdateHandler, or handlers would pile up
		/// across openings.
		/// </summary>
		public override void RegisterUpdateHandler() {
			Singleton<SimpleEquipList>.Instance.EquipSelectHandler += onEquipClick;
			Singleton<RoleMode>.Instance.dataUpdated += updateGoldHandler;
			Singleton<GoodsMode>.Instance.dataUpdated += updateItem;
			Singleton<TrainMode>.Instance.dataUpdated += DataUpdateTrain;
		}

		public override void CancelUpdateHandler() {
			Singleton<SimpleEquipList>.Instance.EquipSelectHandler -= onEquipClick;
			Singleton<RoleMode>.Instance.dataUpdated -= updateGoldHandler;
			Singleton<GoodsMode>.Instance.dataUpdated -= updateItem;
			Singleton<TrainMode>.Instance.dataUpdated -= DataUpdateTrain;
		}

		/** 更新物品 **/
		private void updateItem(object sender, int code) {
			// Bag changes only affect the material count display.
			if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS) {
				updateItemCount ();
			}
		}
		
		private void DataUpdateTrain(object sender, int code) {
			if (code == TrainMode.UPDATE_TRAIN_ATTR) {
				setEquipInfo();
			}
		}
		
		/// <summary>
		/// Also closes the equipment list that feeds selections into onEquipClick.
		/// </summary>
		public override void Clear()
		{
			Singleton<SimpleEquipList>.Instance.CloseView();
			base.Clear ();
		}
		
		/** 更新物品数量 **/
		private void updateItemCount() {
			// Without both the item and its slot there is nothing to price.
			if (this.curSelectEquip == null || this.curSelectEquipPos == null) {
				return;
			}
			bool checkCanUpgrade = Singleton<TrainMode>.Instance.CheckCanUpgrade (this.curSelectEquip,this.curSelectEquipPos);
			SysEquipmentGrowVo growVo = BaseDataMgr.instance.GetDataById<SysEquipmentGrowVo>(this.curSelectEquipPos.trainLvl);
			// Upgrade mode shows the gold cost, in red when the player has less gold. Training
			// mode shows have/need for the level's material; for example, 3 in the bag with 5
			// needed reads 3/5 in red.
			if (checkCanUpgrade) {
				itemContainer.SetActive(false);
				goldContainer.SetActive(true);
				autoBuy.SetActive(false);
				int needGold = (int)growVo.lvl_up_cost;
				gold.text = needGold.ToString();
				gold.color = (ulong)needGold <= MeVo.instance.gold ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
			} else {
				itemContainer.SetActive(true);
				goldContainer.SetActive(false);
				autoBuy.SetActive(true);
				// costItemId is updated here so that doEquipTrain later counts the same item the
				// icon shows.
				costItemId = (uint)growVo.grow_cost[0];
				int needCount = Singleton<TrainMode>.Instance.GetTrainItemCost(this.curSelectEquipPos);
				icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId (costItemId);
				icon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo> (costItemId).icon.ToString();
				int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag (costItemId);
				itemCount.text = haveCount + "/" + needCount;
				itemCount.color = (haveCount >= needCount) ? ColorConst.WHITE_COLOR : ColorConst.RED_COLOR;
			}
		}

		private void onEquipClick(PEquipPos equipPos,PGoods pGoods) {
			if (pGoods != null) {
				// Switching to another item stops auto mode, because a null sender forces isAuto
				// to false.
				if(this.curSelectEquip != null && this.curSelectEquip.id != pGoods.id){
					onAutoTrainClicked(null);
				}
				this.curSelectEquip = pGoods;
				this.curSelectEquipPos = equipPos;
				setEquipInfo ();
			}
		}

		/** 金币更新 **/
		private void updateGoldHandler(object sender, int code) {
			// A gold change can flip the colour of the upgrade cost.
			if (Singleton<RoleMode>.Instance.UPDATE_FORTUNE == code) {
				updateItemCount();
			}
		}

		private void setEquipInfo() {
			if (this.curSelectEquip == null) {
				return;
			}
			SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo (this.curSelectEquip.goodsId);
			this.equipName.text = VoUtils.GetEquipNameShow(this.curSelectEquip);
			string nameStr;
			Color nameColor;
			GoodsConst.GetNameColor(this.curSelectEquip.goodsId, out nameStr, out nameColor);
			this.equipName.color = nameColor;
			equipIcon.setGoods (this.curSelectEquip.goodsId,this.curSelectEquip.id,true);
			equipIcon.setEquipEffect(this.curSelectEquipPos);
			equipIcon.updateGoodsSprite ();
			// The level and cap come from the equipped slot, not from the item itself.
			curTrainLevel.text = this.curSelectEquipPos.trainLvl.ToString();
			SysEquipmentGrowVo growVo = BaseDataMgr.instance.GetDataById<SysEquipmentGrowVo>(this.curSelectEquipPos.trainLvl);
			curZhizhiMax.text = growVo.grow_limit.ToString()+"%";
			ShowButton();
			ShowProgressInfo ();
			updateItemCount ();
		}

		/// <summary>
		/// In upgrade mode only the upgrade button shows. When no config exists for the next level,
		/// it is disabled, relabelled and auto mode ends. In training mode the train and save
		/// buttons hide while auto runs, leaving the auto button as the way to stop it.
		/// </summary>
		private void ShowButton() {
			bool checkCanUpgrade = Singleton<TrainMode>.Instance.CheckCanUpgrade (this.curSelectEquip,this.curSelectEquipPos);
			if (checkCanUpgrade) {
				btnUpgrade.SetActive (true);
				btnTrain.SetActive (false);
				btnAutoAtain.SetActive (false);
				btnSave.SetActive (false);
				SysEquipmentGrowVo nextVo = BaseDataMgr.instance.GetDataById<SysEquipmentGrowVo>(this.curSelectEquipPos.trainLvl+1);
				if(nextVo == null){
					isAuto = false;
					btnUpgrade.isEnabled = false;
					btnUpgrade.label.text = LanguageManager.GetWord("TrainView_100");
				}else{
					btnUpgrade.isEnabled = true;
					btnUpgrade.label.text = LanguageManager.GetWord("TrainView_200");
				}
			} else {
				btnUpgrade.SetActive (false);
				btnTrain.SetActive (!isAuto);
				btnAutoAtain.label.text = isAuto ? LanguageManager.GetWord("TrainView_300") : LanguageManager.GetWord("TrainView_400");
				btnAutoAtain.SetActive (true);
				btnSave.SetActive (!isAuto);
			}
		}
		
		private void ShowProgressInfo() {
			// trainAttr is the pending result, or null when there is none; the slot's trainAttr
			// holds the saved percentages.
			PTrainAttr trainAttr = Singleton<TrainMode>.Instance.GetTrainAttr (this.curSelectEquip.id);
			SysEquipVo equipVo = BaseDataMgr.instance.getEquipVo (this.curSelectEquip.goodsId);
			SysEquipmentGrowVo growVo = BaseDataMgr.instance.GetDataById<SysEquipmentGrowVo>(this.curSelectEquipPos.trainLvl);
			for(int i=0;i<progressObjs.Count;i++){
				GameObject progressObj = progressObjs[i];
				if(i < equipVo.grow_attr.Length){
					progressObj.SetActive(true);
					NGUITools.FindInChild<UILabel>(progressObj, "attrName").text = PlayerConst.getPropertyNameById((PropertyConst)(int)equipVo.grow_attr[i][0])+"：";
					// Values are percentages of the config value. For example, a limit of 60 and a
					// base of 250 give a max of ceil(150) = 150, and 40% trained gives ceil(100) =
					// 100, so the bar reads 100/150.
					int maxValue = (int)Math.Ceiling(growVo.grow_limit * equipVo.grow_attr[i][1] / 100.0f);
					uint curTrain = Singleton<TrainMode>.Instance.GetGrowAttrValue(this.curSelectEquipPos.trainAttr, i);
					int curValue = (int)Math.Ceiling((float)(curTrain * equipVo.grow_attr[i][1] / 100.0f));
					progressObj.GetComponent<UIProgressBar>().value = (float)curValue / (float)maxValue;
					// With no pending result, the saved value is reused, so no difference suffix
					// appears.
					uint saveTrain = curTrain;
					if (trainAttr != null) {
						saveTrain = Singleton<TrainMode>.Instance.GetGrowAttrValue(trainAttr.trainAttr,i);
					}
					int saveValue= (int)Math.Ceiling((float)(saveTrain * equipVo.grow_attr[i][1] / 100.0f));
					string valueStr = curValue+"/"+maxValue;
					string numStr = curTrain + "%";
					// Differences are appended as a coloured suffix, one colour for a gain and
					// another for a loss. For example, saved 40% and pending 45% shows 40% plus
					// (+5%).
					if(saveTrain > curTrain){
						numStr += ColorUtils.GetColorText("[279800]","（+"+(saveTrain-curTrain)+"%）");
					}else if(saveTrain < curTrain){
						numStr += ColorUtils.GetColorText("[ff0000]","（-"+(curTrain-saveTrain)+"%）");
					}
					if(saveValue > curValue){
						valueStr += ColorUtils.GetColorText("[279800]","（+"+(saveValue-curValue)+"）");
					}else if(saveValue < curValue){
						valueStr += ColorUtils.GetColorText("[ff0000]","（-"+(curValue-saveValue)+"）");
					}
					NGUITools.FindInChild<UILabel>(progressObj, "value").text = valueStr;
					NGUITools.FindInChild<UILabel>(progressObj, "num").text = numStr;
				}else{
					progressObj.SetActive(false);
				}
			}
		}

		/** 保存 **/
		private void onSaveClicked(GameObject go) {
			Singleton<TrainControl>.Instance.trainSave(this.curSelectEquip.id);
			// The overlay is tied to the clicked button and is closed by the matching reply
			// handler in TrainControl.
			Singleton<WaitingView>.Instance.DelayOpenView(btnSave);
		}

		/** 炼制 **/
		private void onTrainClicked(GameObject go) {
			PTrainAttr trainAttr = Singleton<TrainMode>.Instance.GetTrainAttr (this.curSelectEquip.id);
			// A new run would replace the pending result for this id, so the player confirms
			// first; the cancel callback does nothing.
			if(trainAttr != null){
				ConfirmMgr.Instance.ShowSelectOneAlert2(LanguageManager.GetWord("TrainView_500"), "train_save", () => {
					this.doEquipTrain(false);
				}, LanguageManager.GetWord("TrainView_600"), () =>{}, LanguageManager.GetWord("TrainView_700"));
			}else{
				this.doEquipTrain(false);
			}
		}
		
		/** 汇合 **/
		private void onUp(GameObject go) {
			if( this.curSelectEquip == null) {
				return;
			}
			// Nothing is sent when gold falls short of the current level's upgrade cost.
			if (!GoodsConst.isGoldEnough(Singleton<TrainMode>.Instance.GetUpCost(this.curSelectEquipPos))) {
				return;
			}
			Singleton<TrainControl>.Instance.trainUpgrade(this.curSelectEquip.id);
			Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
		}

		/** 自动炼制 **/
		private bool isAuto;
		private void onAutoTrainClicked(GameObject go) {
			// A click flips auto mode. A null sender, used for internal stops, always ends it.
			isAuto = !isAuto;
			if(go == null)
			{
				isAuto = false;
			}
			btnAutoAtain.label.text = isAuto ? LanguageManager.GetWord("TrainView_800") : LanguageManager.GetWord("TrainView_900");
			ShowButton();
		}
		
		/// <summary>
		/// Enough material sends startTrain at once. A shortfall with auto-buy off ends auto mode
		/// and opens the item guide. A shortfall with auto-buy on opens the buy dialog and sends
		/// only after confirmation, ending auto mode on cancel. Only manual runs open the waiting
		/// overlay.
		/// </summary>
		private void doEquipTrain(bool autoTrain) {
			if(this.curSelectEquip == null){
				return;
			}
			int haveCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag (costItemId);
			int needCount = Singleton<TrainMode>.Instance.GetTrainItemCost (curSelectEquipPos);
			bool checkNeed = haveCount < needCount;
			if (checkNeed && !Singleton<TrainMode>.Instance.AutoBuyItem) {
				if(autoTrain){
					onAutoTrainClicked(null);
				}
				Singleton<GoodsGuideToGetView>.Instance.OpenTheView (costItemId);
				return;
			} else if (Singleton<TrainMode>.Instance.AutoBuyItem && checkNeed) {
				// This flag keeps Update from opening a second dialog while this one is up; both
				// callbacks clear it.
				IsShowBuyView = true;
				Singleton<MallMode>.Instance.ShowAutoBuyView(costItemId, "train_Item", true, () => {
					IsShowBuyView = false;
					Singleton<TrainControl>.Instance.startTrain(this.curSelectEquip.id,autoTrain,Singleton<TrainMode>.Instance.AutoBuyItem);
					if(!autoTrain){
						Singleton<WaitingView>.Instance.DelayOpenView(btnTrain);
					}
				}, ()=>{
					IsShowBuyView = false;
					if(autoTrain){
						onAutoTrainClicked(null);
					}
				});
				return;
			}
			Singleton<TrainControl>.Instance.startTrain(this.curSelectEquip.id,autoTrain,Singleton<TrainMode>.Instance.AutoBuyItem);
			if(!autoTrain){
				Singleton<WaitingView>.Instance.DelayOpenView(btnTrain);
			}
		}
		
		private float nextAutoTime;
		private bool IsShowBuyView = false;
		/// <summary>
		/// While auto mode runs, this acts at most once per half second. It upgrades when the limit
		/// is reached, ending auto mode if gold is short, and otherwise trains unless a buy dialog
		/// is open.
		/// </summary>
		public override void Update()
		{
			if (isAuto && Time.time > nextAutoTime) {
				bool checkCanUpgrade = Singleton<TrainMode>.Instance.CheckCanUpgrade (this.curSelectEquip,this.curSelectEquipPos);
				if(checkCanUpgrade){
					if (!GoodsConst.isGoldEnough(Singleton<TrainMode>.Instance.GetUpCost(this.curSelectEquipPos))) {
						isAuto = false;
						return;
					}
					Singleton<TrainControl>.Instance.trainUpgrade(this.curSelectEquip.id);
					Singleton<WaitingView>.Instance.DelayOpenView(btnUpgrade);
				}else if(!IsShowBuyView){
					this.doEquipTrain(true);
				}
				// The timer resets after every attempt, whether or not a request was sent.
				nextAutoTime = Time.time + 0.5f;
			}
		}
	}
}
