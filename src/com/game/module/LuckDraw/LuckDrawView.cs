/*
 * Builds and runs the lucky-draw window, which has a gold draw column, a diamond draw column and
 * an optional third purchase column, each with a 3D model and effects. Init wires the buttons to
 * LuckDrawMode draw requests and starts the model loads. HandleAfterOpenView lays out the columns
 * and fills prices and counters. Update then redraws the cooldown labels once a second from the
 * live LuckDrawMode state, and dataUpdated events refresh only the part whose code matches. Every
 * model and effect loads asynchronously, and each callback checks IsOpened so that a load
 * finishing after close is dropped. HandleBeforeCloseView disposes everything and nulls the fields
 * so the next open starts clean.
 */
using System;
using com.game.module.effect;
using Com.Game.Module.Role;
using com.u3d.bases.controller;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using Com.Game.Module.Trump;
using Com.Game.Module.Tips;
using com.game.manager;
using Assets.Scripts.com.game.module.LuckDraw;
using com.game.utils;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.vo;
using com.game.data;

namespace Com.Game.Module.LuckDraw
{
	public class LuckDrawView : BaseView<LuckDrawView> 
	    {
			public override string url { get { return "UI/LuckDraw/LuckDraw.assetbundle"; } }
			public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
			public override bool isDestroy { get { return true; } }
			public override bool IsFullUI { get { return false; } }
			public override bool IsShowMoney { get { return true; } }
			public override bool MoneyViewChangePosition { get { return false; } }
			public override int panelID { get { return 11; }}
			
			/// <summary>
			/// Copied from LuckDrawMode data once per open in HandleAfterOpenView; the gold
			/// single-draw click reads this copy, while AutoUpdateCDTime reads the live value.
			/// </summary>
			private uint goldFreeTimes;
			private string diamOnePrice;
			private string diamTenPrice;
			private string goldOnePrice;
			private string goldTenPrice;
			/// <summary>
			/// The gold single-draw button's original label, captured at the end of Init and put
			/// back on both single-draw buttons whenever no free draw is shown.
			/// </summary>
			private string textBuyOne;
	
			private UILabel labGoldCd;
			private UILabel labDiamCd;
			private UILabel labHunXiaPrice;
	
			private UILabel labGoldOnePrice;
			private UILabel labGoldTenPrice;
			private UILabel labDiamOnePrice;
			private UILabel labDiamTenPrice;
			public Button btnGoldBuyOne;
			public Button btnDiamBuyOne;
	
			private GameObject part1;
			private GameObject part2;
			private GameObject part3;

			//背景
			private EffectControler _effectBgControler;
			private GameObject _effectPart1Go;
			private GameObject _effectPart2Go;

			private PetDisplay trump1;
			private PetDisplay trump2;
			private PetDisplay trump3;
			private UILabel labText1;
			private UILabel labText2;
			private Button btn_ten;
			private Button btn_ten2;
			public Button btn_close;
			/// <summary>
			/// Count of the item ZhenBaoQuanId, refreshed by updateZhenbaoQuan; when it is at least
			/// 1 and no free diamond draw is ready, a paid diamond draw asks for confirmation
			/// first.
			/// </summary>
			int myzhenbaoquan;
			private const uint ZhenBaoQuanId = 610255;
			private UILabel lbl_zhenbaoquan;
			string goodsName;

			private float prevTime;
			/// <summary>
			/// Starting value only; loadWeaponModel overwrites it from the player's job before
			/// creating the role.
			/// </summary>
			private uint weaponId = 10031;
			private RoleDisplay RoleModel;
			private GameObject roleBackground;
			private MonsterDisplay MonModel;
			private GameObject modelBg;
			protected override void Init()
			{
				string ConfirmMgrStr = LanguageManager.GetWord ("LuckDrawView_1100");

				btn_close = FindInChild<Button> ("btn_close");
				btn_close.onClick = delegate (GameObject obj) {
					CloseView ();
				};
				part1 = FindChild ("part1");
				part2 = FindChild ("part2");
				part3 = FindChild ("part3");
				btnGoldBuyOne = FindInChild<Button> ("part1/btn_one");
				btnGoldBuyOne.onClick = delegate (GameObject obj) {
					// A free gold draw needs both an expired cooldown and free uses remaining;
					// otherwise a paid single draw is requested.
					if (Singleton<LuckDrawMode>.Instance.GoldFreeCd <= 0 && goldFreeTimes > 0) {
						Singleton<LuckDrawMode>.Instance.LuckDraw (LuckDrawTypeEnum.GoldFree);
					} else {
						Singleton<LuckDrawMode>.Instance.LuckDraw (LuckDrawTypeEnum.GoldOnce);
					}
				};
				btn_ten = FindInChild<Button> ("part1/btn_ten");
				btn_ten.onClick = delegate (GameObject obj) {
					Singleton<LuckDrawMode>.Instance.LuckDraw (LuckDrawTypeEnum.GoldTen);
				};
				btnDiamBuyOne = FindInChild<Button> ("part2/btn_one");
				btnDiamBuyOne.onClick = delegate (GameObject obj) {
					
					// A ready free draw takes priority. Otherwise, holding the item shows a
					// confirm dialog whose OK runs OkClickback1, which is the same DiamOnce
					// request the last branch sends directly.
					if (Singleton<LuckDrawMode>.Instance.DiamFreeCd <= 0) {
						Singleton<LuckDrawMode>.Instance.LuckDraw (LuckDrawTypeEnum.DiamFree);
					} else if (myzhenbaoquan >= 1) {
						ConfirmMgr.Instance.ShowOkAlertClose2 (ConfirmMgrStr, string.Empty, OkClickback1, string.Empty);
					} else {
						Singleton<LuckDrawMode>.Instance.LuckDraw (LuckDrawTypeEnum.DiamOnce);
					}
				};
				btn_ten2 = FindInChild<Button> ("part2/btn_ten");
				btn_ten2.onClick = delegate (GameObject obj) {
					Singleton<LuckDrawMode>.Instance.LuckDraw (LuckDrawTypeEnum.DiamTen);
				};
				Button btn_exchange = FindInChild<Button> ("btn_exchange");
				btn_exchange.onClick = delegate (GameObject obj) {
					// Only the GameObject is hidden, so the view stays open with its handlers
					// registered, and Update returns early until it is shown again.
					gameObject.SetActive (false);
					Singleton<TreasureExchangeView>.Instance.OpenView ();
				};
				btn_exchange.SetActive (true);
				Button btn_preview = FindInChild<Button>("btn_preview");
				btn_preview.onClick = delegate (GameObject o)
                {
					gameObject.SetActive (false);
                    Singleton<TreasurePreviewView>.Instance.OpenView();
                };
				
				labGoldCd = FindInChild<UILabel> ("part1/time");
				labDiamCd = FindInChild<UILabel> ("part2/time");
				labGoldOnePrice = FindInChild<UILabel> ("part1/onePrice");
				labGoldTenPrice = FindInChild<UILabel> ("part1/tenPrice");
				labDiamOnePrice = FindInChild<UILabel> ("part2/onePrice");
				labDiamTenPrice = FindInChild<UILabel> ("part2/tenPrice");
				labHunXiaPrice = FindInChild<UILabel> ("part3/price");
                FindInChild<UILabel>("part3/bg/label").text = LanguageManager.GetWord("LuckDrawView_1200");
				FindInChild<Button> ("part3/btn_buy").onClick = delegate (GameObject obj) {
					Singleton<LuckDrawMode>.Instance.BuyHunXia ();
				};

				MonsterVo monsterVo = new MonsterVo();
				monsterVo.Type = 400;
				monsterVo.monsterId = 700101;
				modelBg = FindChild("part1/modelContainer");
				roleBackground = FindChild("part2/modelContainer");
				// Called here and again in the effect-prefab load callback, so whichever of Init
				// and the load finishes second attaches the part2 effect.
				TryAddEffect();
				loadMonsterMode(monsterVo);
				loadWeaponModel();
				labText1 = FindInChild<UILabel> ("part2/bg/hh");
                labText2 = FindInChild<UILabel>("part2/bg/hh/hh");
				// In this mode both "hh" labels are hidden, but setText still writes text into
				// labText1.
				if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
                {
					NGUITools.SetActive (FindInChild<UILabel> ("part1/bg/hh"), false);
					NGUITools.SetActive (labText1, false);
				}
				btn_ten.SetActive (true);
				btn_ten2.SetActive (true);
				// When IS_BANSHU is set, the ten-draw buttons just enabled above are hidden again.
				if (GameConfig.IS_BANSHU) {
					btn_ten.SetActive (false);
					btn_ten2.SetActive (false);
				}
				lbl_zhenbaoquan = FindInChild<UILabel> ("part2/zhenbaoquan");
				textBuyOne = btnGoldBuyOne.label.text;
			}

			private void setText()
            {
                if(Singleton<LuckDrawMode>.Instance.IsFirstTenTimes)
                {
					labText1.text = LanguageManager.GetWord("LuckDrawView_100");
					labText2.text = LanguageManager.GetWord("LuckDrawView_200");
                }
                else
                {
					labText1.text = LanguageManager.GetWord("LuckDrawView_300");
					labText2.text = LanguageManager.GetWord("LuckDrawView_400");
                }
            }
            /// <summary>
            /// 处理完界面打开后的操作
            /// </summary>
            protected override void HandleAfterOpenView()
			{
				// The layout must be set before InitHunXiaItem, which returns early while part3 is
				// inactive in the hierarchy.
				if(DifferentManager.instance.ShowHunxiaView())
				{
					part1.transform.localPosition = new Vector3(-290, 30, 0);
					part2.transform.localPosition = new Vector3(0, 30, 0);
					part3.transform.localPosition = new Vector3(290, 30, 0);
					part3.SetActive(true);
				}
				else
				{
					part1.transform.localPosition = new Vector3(-180, 30, 0);
					part2.transform.localPosition = new Vector3(180, 30, 0);
					part3.SetActive(false);
				}
				// All five prices come from getDataFromSysPrice, which reads the diam entry even
				// for the gold prices. The single-draw price labels are left for AutoUpdateCDTime,
				// because they switch between a price and free text.
				goldFreeTimes = Singleton<LuckDrawMode>.Instance.data.goldFreeTimes;
				diamOnePrice = getDataFromSysPrice(3300);
				diamTenPrice = getDataFromSysPrice(3301);
				goldOnePrice = getDataFromSysPrice(3302);
				goldTenPrice = getDataFromSysPrice(3303);
				labHunXiaPrice.text = getDataFromSysPrice(3700);

				labGoldTenPrice.text = goldTenPrice;
				labDiamTenPrice.text = diamTenPrice;

				InitHunXiaItem ();
				// goodsName must be set before updateZhenbaoQuan, which formats it into the
				// counter label.
				SysItemVo sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo> (ZhenBaoQuanId);
				goodsName = sysItemVo.name;
				updateZhenbaoQuan();
				setText();
			}
			/// <summary>
			/// 处理界面关闭前的操作
			/// </summary>
			protected override void HandleBeforeCloseView()
			{
				// Every model and effect is released and its field nulled, so load callbacks that
				// arrive later find IsOpened false and a reopen creates fresh objects.
				if(_effectBgControler != null)
				{
					_effectBgControler.Clear();
					_effectBgControler = null;
				}
				if(_effectPart1Go != null)
				{
					GameObject.Destroy(_effectPart1Go);
					_effectPart1Go = null;
				}
				if(_effectPart2Go != null)
				{
					GameObject.Destroy(_effectPart2Go);
					_effectPart2Go = null;
				}
				if(trump1!=null)
				{
					trump1.Dispose();
					trump1=null;
				}
				if(trump2!=null)
				{
					trump2.Dispose();
					trump2=null;
				}
				if(trump3!=null)
				{
					trump3.Dispose();
					trump3=null;
				}
				if(MonModel!=null)
				{
					MonModel.Dispose();
					MonModel=null;
				}
				if(RoleModel!=null)
				{
					RoleModel.Dispose();
					RoleModel=null;
				}
			}
		
			/// <summary>
			/// 处理界面打开时在注册需要监口昂的数据
			/// </summary>
			public override void RegisterUpdateHandler()
			{
				// Must pair with CancelUpdateHandler, or UpdateHandle would stay subscribed to the
				// singleton after the view closes.
				Singleton<LuckDrawMode>.Instance.dataUpdated += UpdateHandle;
			}

			/// <summary>
			/// 处理界面关闭时在注册需要监听的数据
			/// </summary>
			public override void CancelUpdateHandler()
			{
				Singleton<LuckDrawMode>.Instance.dataUpdated -= UpdateHandle;
			}

			private void UpdateHandle(System.Object sender, int code)
			{
				// Each event code refreshes only its own part of the view; codes not matched here
				// are ignored.
				if (Singleton<LuckDrawMode>.Instance.UPDATE_TODAYID == code)
				{
					InitHunXiaItem();
				}
				else if (Singleton<LuckDrawMode>.Instance.UPDATE_ZHENBAOQUAN == code)
				{
					updateZhenbaoQuan();
				}
                else if(Singleton<LuckDrawMode>.Instance.UPDATE_FIRST_TEN_TIMES == code)
                {
					setText();
                }
			}

			private string getDataFromSysPrice(UInt32 id)
			{
				SysPriceVo priceVo = BaseDataMgr.instance.GetSysPriceVos(id);
				// Returns the first element of the diam array as text, so a price row with an
				// empty diam array would throw here.
				return priceVo.diam[0].ToString();
			}

			public override void Update()
			{
				if (null == this.gameObject || gameObject.activeSelf == false)
				{
					return;
				}
				float curTime = Time.time;
				// Throttles label refreshes to about once per second. For example, with prevTime
				// at 10.0 a frame at 10.6 is skipped, and a frame at 11.02 runs and sets prevTime
				// to 11.02.
				if (curTime - prevTime >= 1f)
				{
					prevTime = curTime;
					AutoUpdateCDTime();
				}
			
			}

			/// <summary>
			/// 自动更新冷却时间
			/// </summary>
			private void AutoUpdateCDTime()
			{
				// Both cooldowns are read from LuckDrawMode on every tick rather than counted down
				// here.
				if (Singleton<LuckDrawMode>.Instance.DiamFreeCd > 0)
				{
					labDiamCd.text = ColorConst.GreenText(TimeUtil.GetTimeHhmmss((int)Singleton<LuckDrawMode>.Instance.DiamFreeCd)) + ColorConst.Color2Text(LanguageManager.GetWord("LuckDrawView_500"));//后再免费
										
					labDiamOnePrice.text = ColorConst.Color2Text(diamOnePrice);
					btnDiamBuyOne.label.text = textBuyOne;
				}
				else
				{
					labDiamCd.text = ColorConst.Color2Text(LanguageManager.GetWord("LuckDrawView_600"));
					labDiamOnePrice.text = ColorConst.GreenText(LanguageManager.GetWord("LuckDrawView_700"));
					btnDiamBuyOne.label.text = LanguageManager.GetWord("LuckDrawView_700");
				}
				
				// The gold column has three states: a free use left but cooling down shows the
				// price and a countdown; a free use left with no cooldown shows free text and
				// remaining uses, e.g. "3/5"; no free uses shows the price and clears the
				// countdown.
				if (Singleton<LuckDrawMode>.Instance.data.goldFreeTimes > 0 && Singleton<LuckDrawMode>.Instance.GoldFreeCd > 0)
				{
					btnGoldBuyOne.label.text = textBuyOne;
					labGoldOnePrice.text = ColorConst.Color2Text(goldOnePrice);

					labGoldCd.text = ColorConst.GreenText(TimeUtil.GetTimeHhmmss((int)Singleton<LuckDrawMode>.Instance.GoldFreeCd)) + ColorConst.Color2Text(LanguageManager.GetWord("LuckDrawView_800"));//后恢复一次
				}
				else if (Singleton<LuckDrawMode>.Instance.data.goldFreeTimes > 0)
				{
					labGoldOnePrice.text = ColorConst.GreenText(LanguageManager.GetWord("LuckDrawView_900"));

					labGoldCd.text = ColorConst.Color2Text(LanguageManager.GetWord("LuckDrawView_1000")) + ColorConst.Color1Text(Singleton<LuckDrawMode>.Instance.data.goldFreeTimes + "/" + 5);//次免费
					btnGoldBuyOne.label.text = LanguageManager.GetWord("LuckDrawView_900");
				}
				else
				{
					labGoldOnePrice.text = ColorConst.Color2Text(goldOnePrice);

					labGoldCd.text = null;
					btnGoldBuyOne.label.text = textBuyOne;
				}
			}

			private void InitHunXiaItem()
			{
				// This is reached both on open and on the today-id update, and does nothing until
				// the third column is visible and the model has info.
				if (!part3.activeInHierarchy || Singleton<LuckDrawMode>.Instance.HunXiaInfo == null)
				{
					return;
				}
				

				GameObject item = FindChild("part3/items");
				uint[] goods = Singleton<LuckDrawMode>.Instance.HunXiaInfo.todayHot.ToArray();
				for(int i=0; i<goods.Length; i++)
				{
					// Slots are found by child names "0", "1", … matching the list index, so there
					// must be at least as many named children as goods.
					ItemContainer container = item.transform.Find(i.ToString()).gameObject.AddMissingComponent<ItemContainer>().initContainer();

					container.setGoods(goods[i], 0);
					container.updateGoodsSprite();
				}

				// If the weekly model already shown has the same trump id, it is kept and not
				// reloaded; otherwise the old display is disposed before the new load.
				if (trump3 != null)
				{
					if (Singleton<LuckDrawMode>.Instance.HunXiaInfo.weekHot == trump3.GetMeVoByType<TrumpVo>().trumpId)
					{
						return;
					}
					trump3.Dispose();
					trump3 = null;
				}
				
				trump3 = loadTrumpModel(Singleton<LuckDrawMode>.Instance.HunXiaInfo.weekHot, FindChild("part3/modelContainer"));
			}

			/// <summary>
			/// 加载法宝模型
			/// </summary>
			private PetDisplay loadTrumpModel(UInt32 trumpId, GameObject parent)
			{
				UIWidgetContainer tempWidget = parent.GetComponent<UIWidgetContainer>();
				if (null != tempWidget)
				{
					Singleton<TipsManager>.Instance.regisetTipsByTrump(trumpId, parent.GetComponent<UIWidgetContainer>(), PopupRule.A_AutoRule);
				}

				TrumpVo vo = TrumpLogic.CreateTrumpVo(trumpId,1,0,0);
				// The parent is captured in the closure so the model is attached there once
				// loading finishes; the returned PetDisplay is stored by the caller while loading
				// continues.
				vo.ModelLoadCallBack = (display) => { onTrumpModelLoadBack(display, parent); };
				
				
				
				return PetDisplay.CreatePet(vo);
			}

			private void onTrumpModelLoadBack(BaseDisplay go, GameObject parent)
			{
				// A load that completes after the view closed is disposed instead of attached.
				if(!IsOpened)
				{
					go.Dispose();
					return;
				}
				TrumpVo teampVo = (TrumpVo)go.GetVo();
				float modelScale = TrumpView.ModelDisplayScale(teampVo.trumpId);
				go.GoBase.transform.parent = parent.transform;
				go.GoBase.transform.localPosition = new Vector3(0, 0, -100);

				Vector3 initScale = go.GoBase.transform.localScale;
				go.GoBase.transform.localScale = new Vector3(140, 140, 140);
				go.GoBase.transform.localRotation = Quaternion.Euler(go.GoBase.transform.localRotation.x, teampVo.SysTrump.show_angle, go.GoBase.transform.localRotation.z);

				// Read after the 140 local scale is applied, so particle start size and speed are
				// multiplied by the model's final world scale to match its displayed size.
				float initLossScale = go.GoBase.transform.lossyScale.x;
				ParticleSystem[] particles = go.GoBase.GetComponentsInChildren <ParticleSystem >(true);
				foreach (ParticleSystem particle in particles )
				{
					particle.Clear(true);
					particle.Stop();
					particle.startSize *= initLossScale;
					particle.startSpeed *= initLossScale;
					particle.Play();
				}
				// Switches the parent and its children to this view's layer so the model renders
				// with the UI.
				NGUITools.SetLayer(parent, this.gameObject.layer);
				BoxCollider modelCollider = go.GoBase.GetComponentInChildren<BoxCollider>();
				if (modelCollider != null)
				{
					modelCollider.enabled = false;
					this.gameObject.SetActive(true);
				}
			}
			/// <summary>
			/// 意外掉线
			/// </summary>
			public override void OnReConnect()
			{
				CloseView();
			}
			/// <summary>
			/// 打开界面
			/// </summary>
			public override void OpenView()
			{
				// Both requests run before base.OpenView, so IsOpened is still false for
				// GetBackGroundEffect on a first open.
				Singleton<LuckDrawMode>.Instance.GetHunxiaInfo();
				GetBackGroundEffect();
				base.OpenView();
			}

			private void GetBackGroundEffect()
			{
				// If the view is already open, the effects are not requested a second time.
				if(IsOpened)
				{
					return;
				}
				AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30073"), (prefab) =>
				{
					if(!IsOpened)
					{
						return;
					}
					_effectPart2Go = GameObject.Instantiate(prefab) as GameObject;
					TryAddEffect();
				});
				EffectMgr.Instance.CreateUIEffect("30038", Vector3.zero, null,true, (effectObj) =>
				{
					// The controller is stored even if the view closed meanwhile, then cleared at
					// once so no background effect outlives the view.
					_effectBgControler=effectObj.GetComponent<EffectControler>();
					if(!IsOpened)
					{
						_effectBgControler.Clear();
						_effectBgControler = null;
					}
				});
			}
			private void TryAddEffect()
			{
				// Returns until both the instantiated prefab and the container found in Init
				// exist.
				if(_effectPart2Go == null || roleBackground==null)
				{
					return;
				}
				_effectPart2Go.transform.parent = roleBackground.transform;
				_effectPart2Go.transform.localPosition = new Vector3(0, 75, 0);
				_effectPart2Go.transform.localScale = Vector3.one;
				_effectPart2Go.transform.localRotation = Quaternion.identity;
				NGUITools.SetLayer(_effectPart2Go, LayerMask.NameToLayer("Viewport"));
			}
			private void OkClickback1()
			{
				Singleton<LuckDrawMode>.Instance.LuckDraw(LuckDrawTypeEnum.DiamOnce);
			}
		
			private void updateZhenbaoQuan()
			{
				// Counts come from LuckDrawMode; the label format takes goodsName as argument 0
				// and the count as argument 1.
				myzhenbaoquan = Singleton<LuckDrawMode>.Instance.Myzhenbaoquan;
				lbl_zhenbaoquan.text = string.Format(LanguageManager.GetWord("LuckDrawView_1300"), goodsName, myzhenbaoquan);
			}
		
			#region 角色和宠物相关
			private void loadWeaponModel()
			{
				// A role is created only when none exists or its base object is missing, so
				// repeated calls reuse the current model.
				if (RoleModel == null || RoleModel.GoBase == null)
				{
					// Jobs 1 and 2 get their own weapon id; every other job falls to the default.
					switch (MeVo.instance.job)
					{
						case 1:
							weaponId = 10031;
							break;
						case 2:
							weaponId = 11031;
							break;
						default:
							weaponId = 12031;
							break;
					}
					RoleModel = new RoleDisplay();
					RoleModel.CreateRole(MeVo.instance.job, weaponId, 0, 0, 0, 0, 0, LoadRoleCallBack, 1);
				}
			}
			public void LoadRoleCallBack(GameObject go)
			{
				Vector3 trans = new Vector3(0, 90f, -90f);
				Quaternion rot = new Quaternion(11f, 260f, 320f, 0f);
				Vector3 scale = new Vector3(120f, 120f, 120f);
				// Jobs other than 1, 2 and 3 keep the default position, rotation and scale set
				// above.
				if (RoleModel != null && RoleModel.GoBase != null)
				{
					RoleModel.GoBase.transform.parent = roleBackground.transform;

					NGUITools.SetActive(RoleModel.GoBase, true);
					switch (MeVo.instance.job)
					{
						case 1: // 战士   
							trans = new Vector3(-25f, 31f, -138f);
							rot = Quaternion.Euler(313f, 287.5f, 350.7f);
							break;
						case 2: // 法师
							trans = new Vector3(4f, 98f, -90f);
							rot = Quaternion.Euler(308f, 322f, 260f);
							break;
						case 3: // 猎人
							trans = new Vector3(-63f, 102f, -91f);
							rot = Quaternion.Euler(71f, 34f, 290f);
							scale = new Vector3(150f, 150f, 150f);
							break;
					}

					RoleModel.GoBase.transform.localPosition = trans;
					RoleModel.GoBase.transform.localRotation = rot;
					RoleModel.GoBase.transform.localScale = scale;
					RoleModel.GoCloth.GetComponent<BoxCollider>().enabled = false;
					NGUITools.SetLayer(RoleModel.GoBase, LayerMask.NameToLayer("Viewport"));
					//装备武器，武器隐藏
					for (int i = 0; i < RoleModel.GoCloth.transform.childCount; i++)
					{
						Transform child = RoleModel.GoCloth.transform.GetChild(i);
						// Only the child named "Bip001" stays active; every other child of the
						// cloth object is hidden.
						if (child.gameObject.name == "Bip001")
						{
							child.gameObject.SetActive(true);
						}
						else
						{
							child.gameObject.SetActive(false);
						}
					}
				}
			}
			//宠物的loadMonster
			private void loadMonsterMode(MonsterVo monsterVo)
			{
				// Any previous monster is disposed first, so after this block MonModel is always
				// null and a new display is created.
				if (MonModel != null)
				{
					MonModel.Dispose();
					MonModel = null;
				}
				if (MonModel == null)
				{
					monsterVo.ModelLoadCallBack = (dp) =>
					{
						LoadMonsterCallback(dp, monsterVo);
					};
					MonModel = MonsterDisplay.CreateMonster(monsterVo);
				}
			}
			private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
			{
				// As with the other model loads, a display that arrives after close is disposed
				// and not attached.
				if(!IsOpened)
				{
					display.Dispose();
					return;
				}
				MonModel.GoBase.transform.parent = modelBg.transform;
				NGUITools.SetLayer(MonModel.GoBase, LayerMask.NameToLayer("Viewport"));
				MonModel.GoBase.transform.localPosition = Vector3.zero;
				MonModel.GoBase.transform.localScale = new Vector3(120, 120, 120);
				MonModel.GoBase.transform.localRotation = Quaternion.AngleAxis(30, Vector3.up);
				MonModel.ChangeDire(3);

				// The AI controller is removed so the monster only stays in place as a display
				// model.
				MonsterAiController monAiCtr = MonModel.Controller.gameObject.GetComponent<MonsterAiController>();
				if (null != monAiCtr)
				{
					GameObject.Destroy(monAiCtr);
				}
				// The effect is attached under the monster model once its prefab loads, and
				// HandleBeforeCloseView destroys it through _effectPart1Go.
				AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30072"), (prefab) =>
				{
					if(!IsOpened)
					{
						return ;
					}
					_effectPart1Go=GameObject.Instantiate(prefab) as GameObject;
					_effectPart1Go.transform.parent = MonModel.GoBase.transform;
					_effectPart1Go.transform.localPosition = Vector3.zero;
					_effectPart1Go.transform.localScale = Vector3.one;
					_effectPart1Go.transform.localRotation = Quaternion.identity;
					NGUITools.SetLayer(_effectPart1Go, LayerMask.NameToLayer("TopUI"));
				});
			}
			#endregion		
		}		
}
