/*
 * Shows a popup comparing the wing before and after an advance, with names, icons and levels.
 * setViweData must be called before opening, because it snapshots the old level and the first
 * growList entry's key. HandleAfterOpenView reads the updated wingInfo for the new wing and level.
 * A background effect is loaded asynchronously in Init and attached when it arrives, and clicking
 * the mask closes the popup.
 */
using Proto;
using UnityEngine;
using com.game.module.test;
using com.game.module.effect;
using com.game.utils;
using com.game.consts;
using com.game.data;
using com.game.vo;
using com.game.manager;
using com.game.sound;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Wing{
	class WingUpAlert : BaseView<WingUpAlert> {

		private UISprite bg;
		private UIWidgetContainer mask;

		private UILabel txtName1;
		private UILabel txtName2;

		/// <summary>
		/// Snapshot of the pre-advance state, taken by setViweData before the new wing message
		/// replaces it.
		/// </summary>
		int oldLv;
		uint oldWingId;
		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}

		public override ShowTweenType isShowTween {
			get {
				return ShowTweenType.SCALE;
			}
		}

		protected override void Init() {
			bg = this.FindInChild<UISprite>("info/background");
			mask = this.FindInChild<UIWidgetContainer>("mask");


			mask.onClick = delegate(GameObject go) {
				CloseView();
			};

			// The effect may arrive after the view is gone, so the callback checks gameObject
			// first.
			AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30017"), BgEffectCreatedCallback, null, true, true, false);

			txtName1 = NGUITools.FindInChild<UILabel> (gameObject, "info/name/label1");
			txtName2 = NGUITools.FindInChild<UILabel> (gameObject, "info/name/label2");
		}

		void BgEffectCreatedCallback(GameObject effectPrefab) {
			if (gameObject == null) {
				return;
			}
			GameObject effct = NGUITools.AddChild(gameObject, effectPrefab);

			CommonEffectControler.DoGameObject(effct, UrlUtils.GetUIEffectUrl("30017"));
			// The effect is offset above centre, and its particle size and speed are scaled by
			// 1.2.
			effct.transform.localPosition = new Vector3(-12.5f, 130);
			ParticleSystem[] pss = effct.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem ps in pss){
				ps.startSize *= 1.2f;
				ps.startSpeed *= 1.2f;
			}
			// Puts the effect on the TopUI layer so it renders with the popup.
			NGUITools.SetLayer(effct, LayerMask.NameToLayer("TopUI"));
		}

		public void setViweData(int lv) {
			oldLv = lv;
			// growList[0] is taken as the current wing, so the list must be non-empty when this is
			// called.
			oldWingId = Singleton<WingMode>.Instance.wingInfo.growList[0].key;
		}

		public override void OpenView() {
			base.OpenView();
			
		}

		protected override void HandleAfterOpenView() {
			SoundMgr.Instance.PlayUIAudio("3017", 0.0f, false);
			NGUITools.SetLayer(mask.gameObject, LayerMask.NameToLayer("Viewport"));

			uint wingId = Singleton<WingMode>.Instance.wingInfo.growList[0].key;

			SysEquipVo cfgOldWingInfo = BaseDataMgr.instance.GetDataById<SysEquipVo>(oldWingId);
			SysEquipVo cfgNewWingInfo = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);

			WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;

			txtName1.text = ColorUtils.GetEquipColor(cfgOldWingInfo.color, cfgOldWingInfo.name);
			txtName2.text = ColorUtils.GetEquipColor(cfgNewWingInfo.color, cfgNewWingInfo.name);

			ItemContainer cItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/1")).initContainer();
			cItem.setTipsActive(false);
			cItem.setGoods((uint)cfgOldWingInfo.id, 0);
			cItem.updateGoodsSprite();
			cItem.setItemCount(0, false);

			cItem = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "info/2")).initContainer();
			cItem.setTipsActive(false);
			cItem.setGoods((uint)cfgNewWingInfo.id, 0);
			cItem.updateGoodsSprite();
			cItem.setItemCount(0, false);

			// The old level is formatted through a language template, while the new level is shown
			// as a bare number.
			NGUITools.FindInChild<UILabel>(gameObject, "info/lv/label1").text = string.Format(LanguageManager.GetWord("WingUpAlert_100"), oldLv);
			NGUITools.FindInChild<UILabel>(gameObject, "info/lv/label2").text = info.level.ToString();

			// Toggling the root off and on reruns the enable handlers of its children after the
			// content has been filled.
			gameObject.SetActive(false);
			gameObject.SetActive(true);


		}

		public override void CloseView() {
			base.CloseView();
			
		}


	}


}
