/*
 * Lets the player browse titles by category and wear or remove them. A tab toggle maps to a
 * SubViewType whose number matches SysTitleVo.type. UpdateList filters the title table, sorts it,
 * fills the grid and selects the first entry. Selecting an item shows its details on the left
 * through UpdateCurTitle. OnOk sends a put-on or put-off request, and the RoleMode dataUpdated
 * events rebuild the list or detail when the server answers. Update refreshes the remaining-time
 * text of timed titles twice a second.
 */
namespace com.game.Module.Title
{
	using com.game.data;
    using com.game.manager;
    using com.game.module.test;
	using com.game.vo;
    using Com.Game.Module.Manager;
    using Com.Game.Module.Role;
	using com.game.utils;
	using PCustomDataType;
	using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class TitleView : BaseView<TitleView>
    {
        /// <summary>
        /// Every SysTitleVo row, keyed by id, loaded once in Init and filtered per tab.
        /// </summary>
        private  Dictionary<uint, object> titles;
	    private  GameObject itemModel;
	    private  UIScrollView scrollView;
	    private  UIGrid grid;
	    private  UIGrid tabGrid;
	    /// <summary>
	    /// Titles of the current tab in display order. Each grid item's name is its index here,
	    /// which OnTitleStateChange parses.
	    /// </summary>
	    private  List<SysTitleVo> curTitleList;
	    private  UISprite spTitle;
	    private  UILabel labTitle;
	    private  UILabel labNeed;
	    private  UILabel labDesc;
	    private  UILabel labValue1;
	    private  UILabel labValue2;
        private  UILabel labZhanli;
	    private  UIToggle curToggle;
	    private  Button btnOk;
	    private  UIToggle[] tgs;
	    private  SysTitleVo curTitleVo;
	    /// <summary>
	    /// Time.time at which Update next refreshes the countdown.
	    /// </summary>
	    private  float nextUpdateTime;
        private SubViewType subViewType = SubViewType.rank;

        public TitleView()
		{
		}

		/// <summary>
		/// Values are compared with SysTitleVo.type in UpdateList. OnStateChange maps no tab to
		/// daluandou.
		/// </summary>
		public enum SubViewType
		{
			rank = 3,			
			timeLimit = 4,
			daluandou = 6,			
			consume = 7,
            diy = 8,
		}

		public override string url {
			get { return "UI/Title/TitleView.assetbundle"; }
		}

        public override int panelID
        {
            get
            {
                return 66;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
		
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}
		
		public override bool IsFullUI
		{
			get
			{
				return false;
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = (GameObject obj) => { 
				CloseView(); 
			};

			curTitleList = new List<SysTitleVo>();

			titles = BaseDataMgr.instance.GetDicByType<SysTitleVo>();

			// The template is grid child "0", so UpdateList finds it by name and reuses it as the
			// first entry instead of cloning it.
			itemModel = FindChild("right/grid/0");
			itemModel.SetActive(false);

			scrollView = FindInChild<UIScrollView>("right");
			grid = FindInChild<UIGrid>("right/grid");
			tabGrid = FindInChild<UIGrid>("menu");

			// Every tab toggle under the menu routes to OnStateChange.
			Component[] toggles = FindChild("menu").transform.GetComponentsInChildren<UIToggle>();
			tgs = new UIToggle[toggles.Length];

			for (int i = 0; i < toggles.Length; ++i)
			{
				tgs[i] = toggles[i] as UIToggle;
				tgs[i].onStateChange = OnStateChange;
			}

			// The first tab is the current one until the player picks another.
			if (curToggle == null)
			{
				curToggle = tgs[0];
			}

			spTitle = FindInChild<UISprite>("left/title");
			labTitle = FindInChild<UILabel>("left/name");
			labNeed = FindInChild<UILabel>("left/need");
			labDesc = FindInChild<UILabel>("left/time");
			labValue1 = FindInChild<UILabel>("left/value1");
			labValue2 = FindInChild<UILabel>("left/value2");
			labZhanli = FindInChild<UILabel>("left/zhanli");

			btnOk = FindInChild<Button>("left/btn_ok");
			btnOk.onClick = OnOk;

			// The reply arrives as UPDATE_TITLE_LIST in dataUpdated, which builds the first list.
			Singleton<RoleMode>.Instance.RequestTitleList();
		}

		/// <summary>
		/// Toggles fire on both deselect and select; only the newly selected tab acts. An unknown
		/// toggle name keeps the previous subViewType.
		/// </summary>
		private void OnStateChange(bool state) {
			if (state) {
				curToggle = UIToggle.current;

                if (curToggle.name.Equals("ckb_diy"))
                {
                    subViewType = SubViewType.diy;
                }
                else if (curToggle.name.Equals("ckb_ph"))
                {
                    subViewType = SubViewType.rank;
                }
                else if (curToggle.name.Equals("ckb_xs"))
                {
                    subViewType = SubViewType.timeLimit;
                }
                else if (curToggle.name.Equals("ckb_xf"))
                {
                    subViewType = SubViewType.consume;
                }

				UpdateList(curToggle);
				// Scrolls back to the top before laying out, so a shorter list is not left
				// scrolled past its end.
				scrollView.ResetPosition();
				grid.Reposition();
			}
		}

		private void OnTitleStateChange(bool state) {
			if (state) {
				// The item name is its index in curTitleList, as set in UpdateList.
				curTitleVo = curTitleList[int.Parse(UIToggle.current.name)];
				UpdateCurTitle();
			}
		}

		private void UpdateCurTitle(){
            if (curTitleVo == null)
            {
                return;
            }

            // Only owned titles can be worn or removed.
            btnOk.isEnabled = Singleton<RoleMode>.Instance.titleList.Contains((uint)curTitleVo.id);

			spTitle.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
			spTitle.IsGray = false;
			spTitle.spriteName = curTitleVo.res_id.ToString();
			spTitle.MakePixelPerfect();
			labTitle.text = curTitleVo.name;
			// border_color is parsed into at least three integers used as red, green and blue.
			int[] color = StringUtils.GetArrayStringToInt(curTitleVo.border_color);
			labTitle.color = new Color(color[0] / 256f, color[1] / 256f, color[2] / 256f, 255f / 256);
			labNeed.text = curTitleVo.intro;


            // For a timed title with no running timer, this shows the full duration. A multiple of
            // 86400 seconds shows whole days (172800 gives 2); anything else is formatted by
            // TimeUtil. A running timer is left to Update.
            if (curTitleVo.last_time > 0)
            { //限时称号
                bool haveTime = false;

				foreach (PKeyValue info in Singleton<RoleMode>.Instance.titleTimeInfo)
				{
					if (info.key == curTitleVo.id)
					{
						haveTime = true;
					}
				}

                if (!haveTime)
                {
                    labDesc.text = LanguageManager.GetWord("TitleView_300");

                    if (curTitleVo.last_time%86400 == 0)
                    {
                        labDesc.text += string.Format(LanguageManager.GetWord("TitleView_400"), curTitleVo.last_time/86400);
                    }
                    else
                    {
                        labDesc.text += TimeUtil.GetTimeDdHhmmss2(curTitleVo.last_time);
                    }
                }
            }
            else if (subViewType == SubViewType.consume)
            {
                // The consumption tab shows how many diamonds the player has spent.
                labDesc.text = string.Format(LanguageManager.GetWord("TitleView_600"), MeVo.instance.consumeDiam);
            }
            else
            {
                labDesc.text = string.Empty;
            }


            // A title with no capacity hides the bonus label.
            if (curTitleVo.capacity == 0)
            {
                NGUITools.SetActive(labZhanli, false);
            }
            else
            {
                NGUITools.SetActive(labZhanli, true);
                labZhanli.text = "+" + curTitleVo.capacity;
            }

			// Each row is [attribute id, flag, value]. The first two rows go to labValue1 and the
			// rest to labValue2. A flag of 1, or ids 53, 17 or 63, show a percentage: 250 becomes
			// +2.5%.
			int[][] values = StringUtils.GetArrayStringToInt2(curTitleVo.attr);
			labValue1.text = labValue2.text = string.Empty;
			for (int i = 0; i < values.Length; i++) {
				int[] value = values [i];
				UILabel label;
				if (i < 2) {
					label = labValue1;
				} else {
					label = labValue2;
				}
				label.text += VoUtils.GetRoleAttr(value[0]);
                if (value[1] == 1 || value[0] == 53 || value[0] == 17 || value[0] == 63)
                {
					label.text += "+" + (value [2] / 100f) + "%\n";
                }
                else
                {
                    label.text += "+" + value[2] + "\n";
                }
				
			}

			// Uses the same check as OnOk, so the label matches the action the button takes.
			if (MeVo.instance.titleList.Contains((uint)curTitleVo.id))
			{
                btnOk.label.text = LanguageManager.GetWord("TitleView_100");
			}
			else
			{
                btnOk.label.text = LanguageManager.GetWord("TitleView_200");
			}
		}

		/// <summary>
		/// Rebuilds the grid for the given tab and selects its first title.
		/// </summary>
		private void UpdateList(UIToggle curToggle) {
			curTitleList.Clear();

            if (curToggle.name.Equals("ckb_xf") || curToggle.name.Equals("ckb_diy") || curToggle.name.Equals("ckb_ph") || curToggle.name.Equals("ckb_xs"))
            {
				foreach (SysTitleVo titleVo in titles.Values) {
					// Keeps titles of the tab's type that GameConfig does not hide.
					if((int) subViewType == titleVo.type && !GameConfig.IsDisplayClose((uint)titleVo.id, DisplayCloseType.Title)){
						curTitleList.Add(titleVo);
					}
				}

                if (curTitleList.Count > 0)
                {
					// Owned titles come first, and each group is sorted by id. For example, owned
					// 30 and unowned 10 list 30 first.
					curTitleList.Sort(delegate(SysTitleVo l, SysTitleVo r) {
						bool ownsLeft = Singleton<RoleMode>.Instance.titleList.Contains((uint)l.id);
						bool ownsRight = Singleton<RoleMode>.Instance.titleList.Contains((uint)r.id);
						if(ownsLeft && ownsRight){
							return l.id.CompareTo( r.id);
						}else if(ownsLeft){
							return -1;
						}else if(ownsRight){
							return 1;
						}else{
							return l.id.CompareTo( r.id);
						}
					});

					// Runs to the larger of the list size and the child count, so items left from
					// a longer earlier tab are hidden.
					for (int i = 0; i < curTitleList.Count || i < grid.transform.childCount; i++) {
						if (i < curTitleList.Count) {
							SysTitleVo titleVo = curTitleList [i];
							// Reuses the child named by the index if it exists, otherwise clones
							// the template.
							Transform child = grid.transform.Find (i.ToString ());
							GameObject item;
							if (child == null) {
								item = NGUITools.AddChild (grid.gameObject, itemModel);
							} else {
								item = child.gameObject;
							}
							item.name = i.ToString();
							UISprite sp = NGUITools.FindInChild<UISprite>(item, "title");
							sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
							sp.spriteName = titleVo.res_id.ToString();
							UILabel label = NGUITools.FindInChild<UILabel>(item, "name");
							label.text = titleVo.name;
							sp.IsGray = false;
							int[] color = StringUtils.GetArrayStringToInt(titleVo.border_color);
							label.color = new Color(color[0] / 256f, color[1] / 256f, color[2] / 256f, 255f / 256);
							sp.MakePixelPerfect();

							item.SetActive(true);
							UIToggle toggle = item.GetComponent<UIToggle>();
							toggle.onStateChange = OnTitleStateChange;
							// The first entry is selected and shown at once; the rest start
							// unselected.
							if (i == 0) {
								toggle.value = true;
								curTitleVo = curTitleList [0];
								UpdateCurTitle();
							}else{
								toggle.startsActive = false;
							}
						} else {
							grid.transform.Find (i.ToString ()).gameObject.SetActive (false);
						}
					}
					grid.Reposition();
                }
                else
                {
                    // An empty category hides its tab and switches on the first other visible tab.
                    // That fires OnStateChange and loads the new tab's list.
                    curToggle.SetActive(false);
                    tabGrid.Reposition();
                    foreach (UIToggle tog in tgs)
                    {
                        if (tog != curToggle && tog.gameObject.activeSelf)
                        {
                            tog.value = true;
                            break;
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Removes the title if MeVo's list holds it, otherwise puts it on. The result returns
		/// through dataUpdated.
		/// </summary>
		private void OnOk(GameObject obj){
			if (MeVo.instance.titleList.Contains((uint)curTitleVo.id)) 
			{
				Singleton<RoleMode>.Instance.PutOffTitle ((uint)curTitleVo.id);
			} 
			else 
            {
				Singleton<RoleMode>.Instance.PutOnTitle ((uint)curTitleVo.id);
			}				
		}

		/// <summary>
		/// Paired with CancelUpdateHandler so the view stops listening to RoleMode once it closes.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated += dataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= dataUpdated;
		}
		
		/// <summary>
		/// A new title list rebuilds the grid and detail; a single title change refreshes only the
		/// detail.
		/// </summary>
		private void dataUpdated(object sender, int code){
			if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE_LIST) {
				UpdateList (curToggle);
				UpdateCurTitle ();
			} else if (code == Singleton<RoleMode>.Instance.UPDATE_TITLE) {
				UpdateCurTitle ();
			}
		}

		protected override void HandleBeforeCloseView()
		{
			base.HandleBeforeCloseView();
		}

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
			// Moves the view 20 units down after each open.
			Vector3 vet = this.gameObject.transform.localPosition;
			vet.y = -20f;
			this.gameObject.transform.localPosition = vet;
        }


		public override void Update()
		{
            // Throttles the refresh to once every 0.5 seconds.
            if (Time.time >= nextUpdateTime)
            {
                nextUpdateTime = Time.time + 0.5f;

			    if (curTitleVo == null || gameObject == null || labDesc == null)
			    {
				    return;
			    }
			    // A running timer for the selected title replaces the text with its remaining
			    // time.
			    foreach (PKeyValue info in Singleton<RoleMode>.Instance.titleTimeInfo)
			    {
				    if (info.key == curTitleVo.id)
				    {
					    labDesc.text = string.Format("[279800]{0}[-]", LanguageManager.GetWord("TitleView_500"));
					    labDesc.text += TimeUtil.GetTimeDdHhmmss((int)info.val);
				    }
			    }
		    }
	    }
    }
}
