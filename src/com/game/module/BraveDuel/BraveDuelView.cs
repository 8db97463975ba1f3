/*
 * Drives the brave duel screen. Init binds widgets and buttons, HandleAfterOpenView builds one
 * item row per configured duel item plus three reward containers, and UpdateInfo paints all of it
 * from BraveDuelMode.braveDuelInfo. OpenView first asks BraveDuelControl for duel info. The mode's
 * data events then refresh the screen (code 1), close matching (code 2) or show the matched
 * opponent (code 3). Matching starts from ApplyMatch, which also rewinds the match-found
 * animation.
 */
using System.Collections.Generic;
using Proto;
using com.game.module.test;
using com.game.module.map;
using com.game.data;
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;

namespace com.game.module.BraveDuel
{
	class BraveDuelView : BaseView<BraveDuelView>
	{
		

		private UISlider hpSlider, mpSlider, slider;
		private UILabel hpLabel, mpLabel, posLebel, curWin, bastWin, curScore, allScore;
		private UnityEngine.GameObject matchOk;
		private UISprite enemyHead;
		private UILabel enemyName;

		/// <summary>
		/// Item rows are keyed by config id, and UpdateInfo looks up each key's use count in
		/// goodsList.
		/// </summary>
		private Dictionary<uint, BraveDuelItem> items = new Dictionary<uint, BraveDuelItem> ();
		/// <summary>
		/// These are the goods ids for the reward containers under "slider/0" to "slider/2". Their
		/// order lines up with the 3, 6 and 9 win thresholds in UpdateInfo.
		/// </summary>
		private uint[] ritems = new uint[]{
			319984,
			319983,
			319982
		};
		private ItemContainer[] itContainers;
		
		public override string url {
			get {
				return "UI/BraveDuel/BraveDuelView.assetbundle";
			}
		}
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}
		
		public override ViewType viewType {
			get {
				return ViewType.CityView;
			}
		}
		
		public override bool isDestroy {
			get {
				return true;
			}
		}
		
		public override int panelID {
			get {
				return 276;
			}
		}

		protected override void Init ()
		{
			// Auto fight is switched off each time the view is built, whatever it was before.
			Singleton<BraveDuelMode>.Instance.AutoFight = false;

			FindInChild <Button>("btn_close").onClick = o => {
				CloseView ();
			};

			FindInChild <UIWidgetContainer>("rule").onClick = o => {
				Public.Rules.RulesView.instance.ShowWindow (panelID);
			};
			posLebel = FindInChild <UILabel>("pos");
			hpSlider = FindInChild<UISlider>("touxiang/sld_hp");
			mpSlider = FindInChild<UISlider>("touxiang/sld_mp");
			hpLabel = FindInChild <UILabel>("touxiang/sld_hp/hp");
			mpLabel = FindInChild <UILabel>("touxiang/sld_mp/hp");

			curWin = FindInChild <UILabel>("curWin");
			bastWin = FindInChild <UILabel>("bastWin");
			curScore = FindInChild <UILabel>("curScore");
			allScore = FindInChild <UILabel>("allScore");
			slider = FindInChild <UISlider>("slider");

			FindInChild <Button>("btn_start").onClick = OnStart;
			FindInChild <Button>("btn_reward").onClick = OnReward;
			FindInChild <Button>("btn_toplist").onClick = OnTopList;
			FindInChild <Button>("btn_reset").onClick = OnReset;

			FindInChild <UIToggle>("auto").onStateChange = OnAuto;

			matchOk = FindChild ("matchOk");
			UISprite headMy = FindInChild <UISprite>("matchOk/headMy");
			enemyHead = FindInChild <UISprite>("matchOk/headEnemy"); 
			enemyHead.atlas = headMy.atlas = Singleton<AtlasManager>.Instance.GetAtlas ("CommonIcon");
			headMy.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName (MeVo.instance.job);

			enemyName = FindInChild <UILabel>("matchOk/headEnemy/name");
			FindInChild <UILabel>("matchOk/headMy/name").text = MeVo.instance.Name;
			matchOk.SetActive (false);
			NGUITools.SetLayer (matchOk, UnityEngine.LayerMask.NameToLayer ("Viewport"));
			FindInChild <UILabel>("touxiang/name").text = MeVo.instance.Name;
			FindInChild <UISprite>("touxiang/icon_touxiang").SetItemIcon (uint.Parse (Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName (MeVo.instance.job)));
			Singleton<RoleReborn.RoleRebornControl>.Instance.setLvView (MeVo.instance.Level, FindChild ("touxiang/reborn"), FindChild ("touxiang/noReborn"), "[FFFFFF]");
		}

		private void OnAuto (bool state)
		{
			// Switching on takes effect only after the player confirms the alert, while switching
			// off applies at once.
			if (state) {
				Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2 (LanguageManager.GetWord ("BraveDuelView_300"), "BRAVEDUEL_AUTO", () => {
					Singleton<BraveDuelMode>.Instance.AutoFight = true;
				});
			} else {
				Singleton<BraveDuelMode>.Instance.AutoFight = state;
			}
		}
		private void OnReset (UnityEngine.GameObject go)
		{
			Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert (LanguageManager.GetWord ("BraveDuelView_100"), "OK_CANCEL", () => {
				Singleton<BraveDuelControl>.Instance.CallReset ();
			});
		}
		private void OnTopList (UnityEngine.GameObject go)
		{
			Singleton<BraveDuelRankView>.Instance.OpenView ();
		}
		private void OnReward (UnityEngine.GameObject go)
		{
			Singleton<BraveDuelRewardView>.Instance.OpenView ();
		}
		private void OnStart (UnityEngine.GameObject go)
		{
			ApplyMatch ();
		}

		public void ApplyMatch ()
		{
			// The match-found panel is hidden, and all its tweens, inactive ones included, are
			// rewound and enabled. They then replay from the start when a match shows the panel
			// again.
			matchOk.SetActive (false);
			UITweener[] tweens = matchOk.GetComponentsInChildren<UITweener> (true);
			foreach (UITweener tween in tweens) {
				tween.ResetToBeginning ();
				tween.enabled = true;
			}
			Singleton<BraveDuelControl>.Instance.ApplyMatch (true);
		}


		protected override void HandleAfterOpenView ()
		{

			BItemTips tips = new BItemTips (FindChild ("tips"));

			List<SysBraveDuelItemVo> itemVoList = BaseDataMgr.instance.GetDataListByType<SysBraveDuelItemVo> ();
			items.Clear (); // a window opened again binds its items anew
			for (int i = 0; i < itemVoList.Count; i++) {
				SysBraveDuelItemVo vo = itemVoList [i];
				// Row i binds to child "item/i" in config list order, so the prefab needs at least
				// as many item children as there are configs.
				BraveDuelItem item = new BraveDuelItem (FindChild ("item/" + i), vo, tips);
				items.Add (vo.id, item);
			}

			itContainers = new ItemContainer[ritems.Length];
			for (int i = 0; i < ritems.Length; i++) {
				uint id = ritems [i];
				// AddMissingComponent reuses an ItemContainer already on the child when the view
				// is opened again.
				ItemContainer contain = FindChild ("slider/" + i).AddMissingComponent <ItemContainer> ().initContainer ();
				contain.setGoods (id);
				contain.updateGoodsSprite ();
				itContainers [i] = contain;
			}
				
			UpdateInfo ();
		}

		private void UpdateInfo ()
		{
			// UpdateInfo needs HandleAfterOpenView to have filled items and itContainers first.
			BraveDuelInfoMsg_111_2 msg = Singleton<BraveDuelMode>.Instance.braveDuelInfo;

			posLebel.text = string.Format (LanguageManager.GetWord ("BraveDuelView_200"), msg.section);
			curWin.text = msg.win.ToString ();
			curScore.text = msg.score.ToString ();
			bastWin.text = msg.winMax.ToString ();
			allScore.text = msg.scoreSum.ToString ();

			// Bars are fractions of the player's full stats, so 500 hp out of 2000 gives 0.25.
			hpSlider.value = msg.hp / (float)MeVo.instance.Hp;
			hpLabel.text = msg.hp + "";
			mpSlider.value = msg.mp / (float)MeVo.instance.Mp;
			mpLabel.text = msg.mp + "";

			// Progress spans ten wins, so 4 wins fills 0.4 of the bar.
			slider.value = msg.win / 10f;

			// The rewards light up at 3, 6 and 9 wins; with 4 wins only the first is not gray.
			itContainers [0].IsGray = msg.win < 3;
			itContainers [1].IsGray = msg.win < 6;
			itContainers [2].IsGray = msg.win < 9;

			foreach (uint id in items.Keys) {
				BraveDuelItem bitem = items [id];
				PCustomDataType.PKeyValue kv = msg.goodsList.Find (kk => {
					return kk.key == id;
				});
				// An item with no entry in goodsList counts as unused.
				uint useNum = 0;
				if (kv != null) {
					useNum = kv.val;
				}
				bitem.SetUseNum (useNum);
			}
		}
		

		//监听数据更新
		public override void RegisterUpdateHandler ()
		{
			// This must stay paired with CancelUpdateHandler, because a second subscription
			// without removal would run each handler twice per event.
			Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
			Singleton<MapMode>.Instance.dataUpdated += UpdateMapMode;
		}
		
		//取消监听数据更新
		public override void CancelUpdateHandler ()
		{
			Singleton<BraveDuelMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
			Singleton<MapMode>.Instance.dataUpdated -= UpdateMapMode;
		}

		private void UpdateMapMode (object sender, int code)
		{
			// This is the same rewind as in ApplyMatch, run when the map mode reports code 40000.
			if (code == 40000) {
				matchOk.SetActive (false);
				UITweener[] tweens = matchOk.GetComponentsInChildren<UITweener> (true);
				foreach (UITweener tween in tweens) {
					tween.ResetToBeginning ();
					tween.enabled = true;
				}
			}
		}
		
		//数据更新
		private void DataUpdatedWithParam (object sender, int code, object param)
		{
			if (code == 1) {
				UpdateInfo ();
			}else if (code == 2) {
				// The matching view is closed only when the mode reports that the duel has not
				// started.
				if (!Singleton<BraveDuelMode>.Instance.isStart) {
					Singleton<MatchingView>.Instance.CloseView ();
					matchOk.SetActive (false);
				}
			}else if (code == 3) {
				// Code 3 carries the match result as its param, and the panel shows the opponent's
				// head by job and name.
				BraveDuelMatchResultMsg_111_6 msg = (BraveDuelMatchResultMsg_111_6)param;
				matchOk.SetActive (true);
				enemyHead.spriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName (msg.job);
				enemyName.text = msg.name;
				
			}
		}



		public override void OpenView ()
		{
			Singleton<BraveDuelControl>.Instance.GetBraveDuelInfo ();
			base.OpenView ();
		}

		public override void OnReConnect ()
		{
			// On reconnect the view is closed rather than refreshed.
			CloseView ();
		}


	}

}
