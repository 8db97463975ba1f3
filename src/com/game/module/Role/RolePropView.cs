/*
 * Builds and refreshes the role attribute panel: the attribute, element, guild and state level
 * labels, a pop-up list of equipment suits, and a column of buttons that lead to other panels.
 * Init looks up every child widget once, wires the buttons to openOtherView and leaves the view
 * hidden. After the view opens, HandleAfterOpenView fills the labels from MeVo, rebuilds the suit
 * list and re-parents the shared EquipList under this view; Clear detaches it again only if it is
 * still parented here. RegisterUpdateHandler and CancelUpdateHandler add and remove the same two
 * model handlers, which redraw the labels and suit list when data changes, while Update polls four
 * models every frame to toggle red-dot tips.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.consts;
using com.game.module.Role;
using Com.Game.Module.Role;
using Com.Game.Utils;
using Assets.Scripts.com.game.consts;
using com.game.module.Constellation;
using Com.Game.Module.Role.Equip;
using Assets.Scripts.com.game.consts;
using com.game.vo;
using com.game.data;
using Assets.Scripts.com.game.module.StateLevel;
using Assets.Scripts.com.game.module.Power;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Com.Game.Module.Role.Equip;
using com.game.module.PrimordialSpirit;
using com.game.Public.Message;
using com.game.utils;
namespace Com.Game.Module.Role { 
    /// <summary>
    /// Panel shown inside the role view; all its data is read from the MeVo singleton and static
    /// config tables, not stored in fields.
    /// </summary>
    public class RolePropView : BaseView<RolePropView> {
        private UILabel lab_attr1;
        private UILabel lab_attr2;
        private UILabel lab_element_1;
        private UILabel lab_element_2;
        private UILabel lab_element_3;
        private UILabel lab_fml;
        private UILabel lab_fmltag;
        private Button btnLY;
        public Button btnCloset;
        public Button btnSpirit;
        public Button btnMarks;
        public Button btnPower;
        public Button btnConstellation;

        /// <summary>
        /// Red-dot markers on the left buttons, assigned in Init and toggled every frame in Update,
        /// so Update must not run before Init.
        /// </summary>
        private GameObject hhhd_Constellation;
        private GameObject hhhd_mixiang;
        private GameObject hhhd_power;
        private GameObject hhhd_mark;

        /// <summary>
        /// Suit pop-up widgets: suitTips holds SuitScrollView and SuitNoTxt, and is shown only by
        /// btnSuitOpen and hidden by its own close button.
        /// </summary>
        public Button btnSuitOpen;
        private GameObject suitTips;
        public UIScrollView SuitScrollView;
        public UILabel SuitNoTxt;
        private UILabel lblStateLevel;

        public override ViewLayer layerType {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init () {
            lab_attr1 = FindInChild<UILabel> ("right/baseAttr/1");
            lab_attr2 = FindInChild<UILabel> ("right/baseAttr/2");
            lab_fml = FindInChild<UILabel> ("right/fml"); 
            // Filled by updateStateLevelInfo, both from ShowProperty and from the state level
            // model's update event.
            lblStateLevel = FindInChild<UILabel>("right/state_level_info");
            lab_fmltag = FindInChild<UILabel> ("right/labfml");
            lab_fmltag.text = LanguageManager.GetWord("RolePropView.family");
            lab_element_1 = FindInChild<UILabel> ("right/elementAttr/1");
            lab_element_2 = FindInChild<UILabel> ("right/elementAttr/2");
            lab_element_3 = FindInChild<UILabel> ("right/elementAttr/3");

            FindInChild<Button> ("right/showDescViewBtn").onClick = RoleControl.Instance.OpenDescView;
            FindInChild<Button> ("right/showFiveViewBtn").onClick = RoleControl.Instance.OpenFivePropView;
            btnLY = FindInChild<Button> ("right/btn_ly");
            // Hidden at start; when it is shown, its click only pops up a message and opens
            // nothing.
            btnLY.SetActive(false);
            btnLY.onClick = delegate(GameObject obj) {
				MessageManager.Show(LanguageManager.GetWord("RolePropView_200"));
            };

            FindInChild<Button> ("right/btn_personalZone").SetActive(false);

            FindChild("right/RoleAvatarImg").SetActive(false);

            //套装 


            //获得各种图标父对象
            suitTips = FindChild("suitTips");
            // The pop-up starts hidden and is toggled only by the two click handlers below, not by
            // ShowSuitInfo.
            suitTips.SetActive(false);
            SuitNoTxt = suitTips.FindInChild<UILabel>("nosuittxt");
            // The no-suit text is wrapped in NGUI color markup once here; ShowSuitInfo only shows
            // or hides it.
            SuitNoTxt.text ="[7c7c7c]"+ LanguageManager.GetWord("RolePropView_100") + "[-]";
            SuitScrollView = suitTips.FindInChild<UIScrollView>("ScrolView");
            suitTips.FindInChild<Button>("btn_close").onClick = (go) =>
            {
                suitTips.SetActive(false);
            };
            btnSuitOpen = FindInChild<Button>("left/btn_suit");
            // The suit button's visibility is decided once here, so a later change in
            // GameConfig.isFuncOpen is not picked up until Init runs again.
            btnSuitOpen.SetActive(GameConfig.isFuncOpen(238));
            btnSuitOpen.onClick = (go) =>
            {
                suitTips.SetActive(true);
            };
            //星座

            btnConstellation = FindInChild<Button>("left/btn_5");
            hhhd_Constellation = btnConstellation.FindChild("tips");
            hhhd_Constellation.SetActive(false);

            //灵力
            btnPower = FindInChild<Button>("left/btn_4");
            hhhd_power = btnPower.FindChild("tips");
            hhhd_power.SetActive (false);
            //徽记
            btnMarks = FindInChild<Button>("left/btn_3");



            //心法
            btnSpirit = FindInChild<Button>("left/btn_2");
            hhhd_mixiang = btnSpirit.FindChild("tips");
            hhhd_mixiang.SetActive(false);
            // The mark tip is looked up only here, after btnMarks was assigned a few lines above,
            // since it is a child of that button.
            hhhd_mark  = btnMarks.FindChild("tips");
            hhhd_mark.SetActive(false);
            //衣橱
            btnCloset = FindInChild<Button>("left/btn_1");

            //自动隐藏徽记按钮
           
            
            
            btnMarks.SetActive(GameConfig.isFuncOpen(90));
            // When the mark button is hidden, the power button moves into its slot and the whole
            // left column shifts 40 units along x to close the gap.
            if (!btnMarks.gameObject.activeSelf)
            {
                btnPower.transform.localPosition = btnMarks.transform.localPosition;
                Vector3 movePos = new Vector3(40,0,0);
                GameObject leftPanel = FindChild("left");
                leftPanel.transform.localPosition += movePos;
            }

            // Each button passes its own id to openOtherView, where the same id is used both for
            // the open-level check and for UIGuideConst.openByUIGuideID.
            btnConstellation.onClick = (GameObject go) =>
            {
                openOtherView(142, true);
            };


            btnPower.onClick = (GameObject go) =>
            {
                openOtherView(69, true);
            };
            btnMarks.onClick = (GameObject go) =>
            {
                openOtherView(90, true);
            };
            btnSpirit.onClick = (GameObject go) =>
            {
                openOtherView(6, true);
            };
            btnCloset.onClick = (GameObject go) =>
            {
                openOtherView(133, true);
            };
            // The role view is closed first and the equipment set view is opened after it, so both
            // are never shown together.
            FindInChild<Button>("btn_set").onClick = (GameObject o) => { RoleView.Instance.CloseView();
                                                                           EquipSetView.Instance.OpenView();
            };
            // Init leaves the view inactive; showRolePropEquipList relies on activeInHierarchy, so
            // the equipment list is attached only once the view is really showing.
            gameObject.SetActive(false);
        }

        

        /// <summary>
        /// Does nothing at all when OpenLevelLimitManager.CheckOpenState rejects the id; otherwise
        /// it closes RoleView when asked (every caller here asks) and then opens the target through
        /// UIGuideConst.
        /// </summary>
        private void openOtherView(int panelId, bool closeSlefView = true)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId))
            {
                if (closeSlefView)
                {
                    RoleView.Instance.CloseView();
                }
                UIGuideConst.openByUIGuideID(panelId);
            }
        }

		public override void OpenView()
		{
			base.OpenView();

		}

        public override void RegisterUpdateHandler () {
            // Both subscriptions must be removed in CancelUpdateHandler with the same method
            // references, or the handlers keep firing on a closed view.
            RoleMode.Instance.dataUpdated += UpdateRoleInfoHander;
			Assets.Scripts.com.game.module.StateLevel.StateLevelModel.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler () {
			RoleMode.Instance.dataUpdated -= UpdateRoleInfoHander;
			Assets.Scripts.com.game.module.StateLevel.StateLevelModel.Instance.dataUpdated -= UpdateHandler;
        }

        /// <summary>
        /// Only the UPDATE_ROLE_ATTR code redraws the attribute labels and the suit list; every
        /// other code from RoleMode is ignored.
        /// </summary>
        private void UpdateRoleInfoHander(object sender, int code)
        {
            if (code == RoleMode.Instance.UPDATE_ROLE_ATTR)
            {
                ShowProperty();
                ShowSuitInfo();
            } 
        }

        /// <summary>
        /// EquipList is a shared singleton that showRolePropEquipList re-parents under this view;
        /// it is detached and closed only while its parent is still this view, so a list hosted by
        /// another view is left alone.
        /// </summary>
        public override void Clear()
        {
            if (EquipList.Instance.gameObject != null)
            {
                if(EquipList.Instance.gameObject.transform.parent.gameObject == this.gameObject)
                {
                    EquipList.Instance.gameObject.transform.parent = null;
                    EquipList.Instance.CloseView();
                }
            }
            base.Clear();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

		private void UpdateHandler(object sender, int code)
		{
			// The state level id is read from the model rather than from MeVo here, since this
			// event carries only a code.
			if (code == Assets.Scripts.com.game.module.StateLevel.StateLevelModel.Instance.MSG_GET_LEVEL_INFO)
			{
				uint stateLevel = Assets.Scripts.com.game.module.StateLevel.StateLevelModel.Instance.stateLevelId;
				updateStateLevelInfo(stateLevel);
			}
		}

		/// <summary>
		/// If no SysLevelVo matches the id, the label keeps whatever text it had before.
		/// </summary>
		private void updateStateLevelInfo(uint stateLevel)
		{
			SysLevelVo vo = BaseDataMgr.instance.GetDataById<SysLevelVo>(stateLevel);
			if (vo != null)
			{
				lblStateLevel.text = vo.lvl_name + LanguageManager.GetWord("RolePropView_300");
			}
		}

        /// <summary>
        /// Runs after the base open, so the labels, the suit list and the equipment list are filled
        /// each time the view is opened, not only at Init.
        /// </summary>
        protected override void HandleAfterOpenView() {
            base.HandleAfterOpenView();
            ShowProperty();
            ShowSuitInfo();
            showRolePropEquipList();

        }

         public void showRolePropEquipList()
        {
            // Skipped while the view is inactive, so the equipment list is only taken over by a
            // visible role panel.
            if (this.gameObject != null && this.gameObject.activeInHierarchy == true)
            {
                // setParent is called before UnRegister and OpenView, so the list is already a
                // child of this view when it opens.
                EquipList.Instance.setParent(this.transform, EquipList.OpenMode.RoleViewMode);
                ViewManager.UnRegister(EquipList.Instance);
                EquipList.Instance.OpenView();
            }
           
        }

        private void ShowSuitInfo()
        {
            // The template is found by searching under the scroll view and kept hidden; it is only
            // cloned, never filled.
            GameObject template = NGUITools.FindChild(this.SuitScrollView.gameObject, "item0");
            template.SetActive(false);
            // Maps a suit id to a count that is compared below with each tier key of that suit.
            Dictionary<int, int> dic = RoleMode.Instance.GetSuitDic(MeVo.instance.EquipSet);
            
            int index = 0;

            //隐藏所有已经生成的
            index = 0;
            // Every existing child is hidden first, so entries left over from a previous call with
            // more suits do not stay visible.
            for (index = 0; index < this.SuitScrollView.transform.childCount; index++)
            {
                this.SuitScrollView.transform.GetChild(index).gameObject.SetActive(false);
            }
            // With no suits, only the no-suit text is shown and no entries are built.
            if (dic.Count == 0)
            {
                SuitNoTxt.gameObject.SetActive(true);
                return;
            }
            SuitNoTxt.gameObject.SetActive(false);
            index = 0;


            string suitString = string.Empty;
            Vector3 itemPos = Vector3.zero;

            List<KeyValuePair<int, int>> kvpList = new List<KeyValuePair<int,int>>();
            foreach (KeyValuePair<int, int> kvp in dic)
            {
                kvpList.Add(kvp);
            }
            // Sorted ascending by suit id so the entries always appear in the same order, whatever
            // order the dictionary returns.
            kvpList.Sort((s1,s2) => {return s1.Key-s2.Key;});
            foreach (KeyValuePair<int, int> kvp in kvpList)
            {
                GameObject go;
                // Existing children are reused in order and the template is cloned only when the
                // pool runs out, so repeated calls do not keep adding objects.
                if (index < this.SuitScrollView.transform.childCount)
                {
                    go = this.SuitScrollView.transform.GetChild(index).gameObject;
                    index++;
                }
                else
                {
                    index++;
                    go = NGUITools.AddChild(this.SuitScrollView.gameObject, template);
                }
                go.SetActive(true);
                UILabel lblSuitName = go.FindInChild<UILabel>("suitname");
                UILabel lblSuitAttr = go.FindInChild<UILabel>("suittxt");

                Dictionary<int, SysSuitAttrVo> suitDic
                                          = BaseDataMgr.instance.getSuitAttrVo(kvp.Key);
                // Marks the first tier of the suit, whose name is used once as the entry's title.
                bool bC = true;
                foreach (KeyValuePair<int, SysSuitAttrVo> kvp2 in suitDic)
                {
                    if (bC)
                    {
                        bC = false;
                        lblSuitName.text = string.Format("[FED600]{0}[-]", kvp2.Value.name + LanguageManager.GetWord("RolePropView_400"));
                    }
                    // A tier counts as reached when the count is at least its key, e.g. a count of
                    // 3 with tiers keyed 2, 4 and 6 shows tier 2 in one color and tiers 4 and 6 in
                    // the other.
                    if (kvp.Value >= kvp2.Key)
                    {
                        suitString += string.Format("[00d124]{0}[-]", GetSuitString(kvp2.Value) + "\n");
                    }
                    else
                    {
                        suitString += string.Format("[7c7c7c]{0}[-]", GetSuitString(kvp2.Value)) + "\n";
                    }
                }
                lblSuitAttr.text = suitString;
                // Cleared after each entry so one suit's tier text is not carried into the next
                // one.
                suitString = string.Empty;
                go.transform.localPosition = itemPos;
                // Entries are stacked downward by the height of their two labels, e.g. a 30-high
                // name and a 90-high tier text put the next entry 120 lower.
                itemPos.y -= lblSuitName.height + lblSuitAttr.height;
            }
            // Called after all entries are placed so the scroll view fits the new content.
            SuitScrollView.ResetPosition();
        }

        /// <summary>
        /// Builds one line of suit tier text from its config row; which format string is used
        /// depends on whether the tier grants a skill or an attribute.
        /// </summary>
        public string GetSuitString(SysSuitAttrVo SuitVo)
        {
            string tierText = string.Empty;
            if (SuitVo.skill == 0)
            {
                // attr[0] is the attribute type, attr[1] picks the format and attr[2] is the
                // amount; type 0 shows the amount as is, and any other type divides it by 100, so
                // 250 shows as 2.5.
                switch ((int)SuitVo.attr[1])
                {
                    case 0://属性加成
                        tierText = string.Format(LanguageManager.GetWord("RolePropView_500"),
                                             SuitVo.need,
                                             VoUtils.GetRoleAttr((int)SuitVo.attr[0]),
                                             SuitVo.attr[2]);
                        break;
                    case 1://元素加成
                    case 2://合击加成
                    default:
                        tierText = string.Format(LanguageManager.GetWord("RolePropView_600"),
                                             SuitVo.need,
                                             VoUtils.GetRoleAttr((int)SuitVo.attr[0]),
                                             (float)SuitVo.attr[2] / 100f);
                        break;
                }
            }
            else
            {
                // A tier with a nonzero skill shows that skill's description instead of any
                // attribute value.
                SysSkillBaseVo sbVo = BaseDataMgr.instance.GetSysSkillBaseVo((uint)SuitVo.skill);
                tierText = string.Format(LanguageManager.GetWord("RolePropView_700"), SuitVo.need, sbVo.desc);
            }
            return tierText;
        }

        private void ShowProperty() {
            // A guildId of 0 shows the localized no-guild text instead of a guild name.
            if (MeVo.instance.guildId == 0) {
                lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
            } else {
                lab_fml.text = (MeVo.instance.guildName).ToString ();
            }
            // The attack line and the two damage lines switch between the physical and magical
            // values based on the role's attack type; every other line is the same for both.
            bool isPhy = MeVo.instance.AttType == AttType.phy;
            lab_attr1.text = 
                MeVoAttrFormat (PropertyConst.hp) + "\n" + 
                        (isPhy ? LanguageManager.GetWord("RolePropView.wugongji").SetTextColor(
                                         "：" + MeVo.instance.AttPMin + "-" + MeVo.instance.AttPMax)
                               : LanguageManager.GetWord("RolePropView.mogongji").SetTextColor(
                                     "：" + MeVo.instance.AttMMin + "-" + MeVo.instance.AttMMax)) + "\n" + 
                        
                MeVoAttrFormat (PropertyConst.def_p) + "\n" +
                MeVoAttrFormat (PropertyConst.hit) + "\n" + 
                MeVoAttrFormat (PropertyConst.crit) + "\n" + 
                MeVoAttrFormat (PropertyConst.hurt_re_p) + "\n" + 
                (isPhy ? MeVoAttrFormat (PropertyConst.hurt_p) : MeVoAttrFormat (PropertyConst.hurt_m)) + "\n" + 
                (isPhy ? MeVoAttrFormat (PropertyConst.hurt_add_p) : MeVoAttrFormat (PropertyConst.hurt_add_m));
            lab_attr2.text = 
                MeVoAttrFormat (PropertyConst.mp) + "\n" + 
                MeVoAttrFormat (PropertyConst.luck) + "\n" + 
                MeVoAttrFormat (PropertyConst.def_m) + "\n" + 
                MeVoAttrFormat (PropertyConst.dodge) + "\n" + 
                MeVoAttrFormat (PropertyConst.flex) + "\n" + 
                MeVoAttrFormat (PropertyConst.hurt_re_m) + "\n" + 
                MeVoAttrFormat (PropertyConst.hurt_final);

            // The three element labels are three columns, each listing fire, thunder and ice in
            // the same order.
            lab_element_1.text = 
                MeVoAttrFormat (PropertyConst.ratio_fire_wall) + "\n" + 
                MeVoAttrFormat (PropertyConst.ratio_thunder) + "\n" + 
                MeVoAttrFormat (PropertyConst.ratio_ice_frost);
            lab_element_2.text = 
                MeVoAttrFormat (PropertyConst.hurt_fire_wall) + "\n" + 
                MeVoAttrFormat (PropertyConst.hurt_thunder) + "\n" + 
                MeVoAttrFormat (PropertyConst.hurt_ice_frost);                
            lab_element_3.text = 
                MeVoAttrFormat (PropertyConst.def_fire_wall) + "\n" + 
                MeVoAttrFormat (PropertyConst.def_thunder) + "\n" + 
                MeVoAttrFormat (PropertyConst.def_ice_frost);

            // The state level label is also refreshed here from MeVo, so it is filled even before
            // any state level model event arrives.
            updateStateLevelInfo(MeVo.instance.stageLevel);
        }

        /// <summary>
        /// Every attribute line is formatted from the MeVo singleton, so the labels always show the
        /// local player's role.
        /// </summary>
        private string MeVoAttrFormat (PropertyConst type) {
            return VoUtils.RoleAttrFormat (MeVo.instance, type);
        }
            
        /// <summary>
        /// The four red dots are polled every frame instead of being driven by events, so they
        /// follow each model's tip flag as soon as it changes.
        /// </summary>
        public override void Update() {
            base.Update();
            
            hhhd_Constellation.SetActive(ConstellationMode.Instance.ShowTips);
            hhhd_mixiang.SetActive(PrimordialSpiritModel.Instance.RedPoint);
            hhhd_power.SetActive(PowerMode.Instance.ShowTips);
            hhhd_mark.SetActive(MarkMode.Instance.ShowTips);
        }
    }
}
