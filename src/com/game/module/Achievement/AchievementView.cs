/*
 * Main achievement window. It binds two sub-views, overview and titles, to its own child objects
 * and opens both in Init. The menu toggles show or hide each sub-view, and closing the window
 * closes both. At most once a second, Update copies the mode's two tips flags onto the menu red
 * dots.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.module.Activity;
using com.game.module;

namespace com.game.module.Achievement
{
	public class AchievementView : BaseView<AchievementView>
	{

		#region 常规

		public override string url
		{
			get
			{
				return "UI/Achievement/AchievementView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override int panelID
		{
			get
			{
				return 226;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = o => CloseView();
			
			// The sub-views take existing children of this window as their game objects.
			Singleton<AchievementOverview>.Instance.gameObject = FindChild("overview");
			Singleton<AchievementOverview>.Instance.OpenView();
			
			Singleton<AchievementTitleView>.Instance.gameObject = FindChild("title");
			Singleton<AchievementTitleView>.Instance.OpenView();

			tog_title = FindInChild<UIToggle>("menu/tog_title");
			tog_title.onStateChange = OnTitle;

			tog_view = FindInChild<UIToggle>("menu/tog_view");
			tog_view.onStateChange = OnOverview;

			tips_view = FindChild("menu/tog_view/tips");
			tips_title = FindChild("menu/tog_title/tips");
		}

		private float nextTime;
		public UIToggle tog_title;

		public UIToggle tog_view;
		public GameObject tips_view;
		public GameObject tips_title;

		public override void Update()
		{
			// Runs at most once per second. nextTime starts at 0, so the first call always runs.
			if (Time.time < nextTime)
			{
				return;
			}
			nextTime = Time.time + 1;

			tips_view.SetActive(Singleton<AchievementMode>.Instance.isViewTips);
			tips_title.SetActive(Singleton<AchievementMode>.Instance.isTitleTips);
		}

		private void OnOverview(bool state)
		{
			Singleton<AchievementOverview>.Instance.gameObject.SetActive(state);
		}

		private void OnTitle(bool state)
		{
			Singleton<AchievementTitleView>.Instance.gameObject.SetActive(state);

		}

		/// <summary>
		/// The sub-views were opened in Init, so they are closed together with the window.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			Singleton<AchievementTitleView>.Instance.CloseView();
			Singleton<AchievementOverview>.Instance.CloseView();
		}
		#endregion

	}
}
