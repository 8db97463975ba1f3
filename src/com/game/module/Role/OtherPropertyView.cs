/*
 * Shows another player's profile panel from the first entry of RoleMode.otherAttr and from
 * RoleMode.otherList. Init looks up the labels and buttons, wires their click handlers and then
 * deactivates the root object; HandleAfterOpenView calls updatePanel to fill everything in.
 * updatePanel builds a BaseRoleVo from the other player's attributes, because the stat formatting
 * reads that object. It then fills the guild, stat, elemental and stage-level labels, sets the
 * friend/block button, and builds the suit-bonus popup. The friend button's label and its click
 * action use the same order of checks: the chat block list first, then friendship.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game.utils;
using com.game.vo;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Guild;
using Com.Game.Module.Friend;
using com.game.module.Love;
using com.game.module.main;
using com.game.data;
using Com.Game.Module.Chat;
using Assets.Scripts.com.game.module.Flower;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.RoleReborn;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Singleton view that reports NoneLayer and isDestroy true; it takes no parameters on open and
    /// reads everything from RoleMode.
    /// </summary>
    class OtherPropertyView : BaseView<OtherPropertyView>
    {
        private UILabel lab_attr1;
        private UILabel lab_attr2;
        private UILabel lab_element_1;
        private UILabel lab_element_2;
        private UILabel lab_element_3;
        private UILabel lab_fml;
        private UILabel lab_fmltag;

        private Button btnAddOrDelete;
        private Button btnPersonalZone;
        /// <summary>
        /// True when the viewed player is in the chat block list; updateBlockState recomputes it on
        /// every updatePanel and passes it to ChangeFlowerBtnState.
        /// </summary>
        private Boolean isBlock = false;
        private Button btnCloset;
        private Button btnSpirit;
        private Button btnMarks;
        private Button btnPower;
        private Button btnAmount;
        private UILabel lblStateLevel;
        /// <summary>
        /// Set only by updateRelation, and only when the player is not blocked, so in the blocked
        /// case it keeps its previous value; onAddOrDeleteClick reads it to choose between sending
        /// a request and confirming a delete.
        /// </summary>
        public Boolean isFriend = false;
        /// <summary>
        /// Rebuilt on every updatePanel; RoleVoAttrFormat formats from it, so ShowProperty must run
        /// after it is assigned.
        /// </summary>
        private BaseRoleVo roleVo;
        private HeadSpriteIcon avatarImg;

        public Button btnSuitOpen;
        private GameObject suitTips;
        public UIScrollView SuitScrollView;
        private UILabel SuitNoTxt;
        /// <summary>
        /// Maps a suit id to the number of the viewed player's goods carrying that suit;
        /// ShowSuitInfo clears and refills it on every refresh.
        /// </summary>
        private Dictionary<int, int> SuitDic = new Dictionary<int, int>();

        override public ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        override public ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        override public bool isDestroy
        {
            get
            {
                return true;
            }
        }
        //覆盖BaseUI的Init方法，添加界面控件初始显示状态设置,以及控件的监听方法
        override protected void Init()
        {
            lab_attr1 = FindInChild<UILabel>("right/baseAttr/1");
            lab_attr2 = FindInChild<UILabel>("right/baseAttr/2");
            lab_fml = FindInChild<UILabel>("right/fml");
            lblStateLevel = FindInChild<UILabel>("right/state_level_info");
            lab_fmltag = FindInChild<UILabel>("right/labfml");
            lab_fmltag.text = LanguageManager.GetWord("RolePropView.family");
            lab_element_1 = FindInChild<UILabel>("right/elementAttr/1");
            lab_element_2 = FindInChild<UILabel>("right/elementAttr/2");
            lab_element_3 = FindInChild<UILabel>("right/elementAttr/3");


            //添加控件监听方法
            var spendBtn = FindInChild<Button>("right/showDescViewBtn");
            spendBtn.onClick = Singleton<RoleControl>.Instance.OpenDescView;

            Button btn_rzy = FindInChild<Button>("left/btn_3");
            Button btn_ls = FindInChild<Button>("left/btn_4");
            // btn_3 is shown only when function 90 is open in GameConfig.
            btn_rzy.SetActive(GameConfig.isFuncOpen(90));
            if (btn_rzy.gameObject.activeSelf == false)
            {
                // When btn_3 is hidden, btn_4 takes its position and the whole left column moves
                // 40 units along x.
                btn_ls.gameObject.transform.localPosition = btn_rzy.transform.localPosition;
                var dis = new Vector3(40, 0, 0);
                GameObject left = FindChild("left");
                left.transform.localPosition += dis;
            }

            btnAddOrDelete = FindInChild<Button>("right/btn_ly");
            btnAddOrDelete.onClick = onAddOrDeleteClick;
            btnAddOrDelete.SetActive(true);

            btnPersonalZone = FindInChild<Button>("right/btn_personalZone");
            // Reads otherAttr[0] at click time, so it targets whichever player was loaded last,
            // then closes OtherInfoView after LoveView opens.
            btnPersonalZone.onClick = delegate(GameObject o)
            {
                Singleton<LoveView>.Instance.OpenView(LoveViewType.PersonalZone,Singleton<RoleMode>.Instance.otherAttr[0].id);
                Singleton<OtherInfoView>.Instance.CloseView();
            };
            btnPersonalZone.SetActive(true);

            //修改头像
            avatarImg = NGUITools.AddMissingComponent<HeadSpriteIcon>(FindChild("right/RoleAvatarImg"));
            avatarImg.gameObject.SetActive(true);

            btnAmount = FindInChild<Button>("left/btn_5");

            btn_ls = FindInChild<Button>("left/btn_4");
            btn_rzy = FindInChild<Button>("left/btn_3");

            btnSpirit = FindInChild<Button>("left/btn_2");
            btnCloset = FindInChild<Button>("left/btn_1");

            // The btn_set node is hidden in this view.
            FindChild("btn_set").SetActive(false);

            // The suit popup starts hidden; btn_suit shows it and its own close button hides it,
            // while its rows are filled by ShowSuitInfo during updatePanel.
            suitTips = FindChild("suitTips");
            suitTips.SetActive(false);
            SuitNoTxt = NGUITools.FindInChild<UILabel>(suitTips, "nosuittxt");
            SuitNoTxt.text = string.Format("[7c7c7c]{0}[-]", LanguageManager.GetWord("OtherPropertyView_400"));
            SuitScrollView = NGUITools.FindInChild<UIScrollView>(suitTips, "ScrolView");
            Button btmClose = NGUITools.FindInChild<Button>(suitTips, "btn_close");
            btmClose.onClick = delegate (GameObject o)
            {
                suitTips.SetActive(false);
            };

            btnSuitOpen = FindInChild<Button>("left/btn_suit");
            // The suit button is shown only when function 238 is open.
            btnSuitOpen.SetActive(GameConfig.isFuncOpen(238));
            btnSuitOpen.onClick = delegate (GameObject o)
            {
                suitTips.SetActive(true);
            };

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens a panel through UIGuideConst only when OpenLevelLimitManager reports it open; by
        /// default RoleView is closed first, and passing false keeps it open.
        /// </summary>
        private void openOtherView(int panelId, bool closeSlefView = true)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId))
            {
                if (closeSlefView)
                {
                    Singleton<RoleView>.Instance.CloseView();
                }
                UIGuideConst.openByUIGuideID(panelId);
            }
        }
        //界面打开后的方法       
        override protected void HandleAfterOpenView()
        {
            updatePanel();
        }

        override protected void HandleBeforeCloseView()
        {
        }

        public void updatePanel()
        {
            // updatePanel is public as well as called on open; data that arrives while the view is
            // closed is ignored until the next open.
            if (!IsOpened || Singleton<RoleMode>.Instance.otherAttr == null)
                return;
            PCustomDataType.PRoleAttr otherVo = Singleton<RoleMode>.Instance.otherAttr[0];           

            roleVo = new BaseRoleVo();
            // The attributes are copied into a fresh BaseRoleVo, so no earlier player's values
            // carry over.
            roleVo.setAttrByPBase(otherVo.attr, true);

            avatarImg.SetInfo(otherVo.id, (byte)otherVo.job, otherVo.customIcon, false);

            // Order matters: ShowProperty needs the roleVo built above; updateRelation and
            // updateBlockState both query the chat block list for the same id.
            ShowProperty();
            updateRelation();
            updateBlockState();

            ShowSuitInfo();
        }

        private void updateRelation()
        {
            // This is the only step that checks for an empty list; with no entry the friend button
            // is hidden.
            if (Singleton<RoleMode>.Instance.otherAttr == null || Singleton<RoleMode>.Instance.otherAttr.Count <= 0)
            {
                btnAddOrDelete.SetActive(false);
                return;
            }
            else
            {
                btnAddOrDelete.SetActive(true);

                // Label precedence is blocked, then not a friend, then friend; the blocked label
                // picks one of two words depending on GameConst.IsIdPlayTw().
                if (Singleton<ChatMode>.Instance.FindBlockListById(Singleton<RoleMode>.Instance.otherAttr[0].id) != null)
                {
                    btnAddOrDelete.label.text = GameConst.IsIdPlayTw() ? LanguageManager.GetWord("OtherPropertyView_2000") : LanguageManager.GetWord("OtherPropertyView_2100");
                }
                else if (Singleton<FriendMode>.Instance.findFriend(Singleton<RoleMode>.Instance.otherAttr[0].id) == null)
                {
                    isFriend = false;
                    btnAddOrDelete.label.text = LanguageManager.GetWord("OtherPropertyView_100");
                }
                else
                {
                    isFriend = true;
                    btnAddOrDelete.label.text = LanguageManager.GetWord("OtherPropertyView_200");
                }
            }           
        }

        ///<summary>
        ///更新阶位等级信息
        ///</summary>
        private void updateStateLevelInfo(uint stageLevel)
        {
            // When no SysLevelVo row exists for the stage level, the label keeps whatever text it
            // had before.
            SysLevelVo stageLevelVo = BaseDataMgr.instance.GetDataById<SysLevelVo>(stageLevel);
            if (stageLevelVo != null)
            {
                lblStateLevel.text = stageLevelVo.lvl_name + LanguageManager.GetWord("OtherPropertyView_300");
            }
        }

        ///<summary>
        ///更新玩家对屏蔽他人的消息状态
        ///</summary>
        private void updateBlockState()
        {
            ulong otherUserId = Singleton<RoleMode>.Instance.otherAttr[0].id;
            isBlock = (Singleton<ChatMode>.Instance.FindBlockListById(otherUserId) == null) ? false : true;

            ChangeFlowerBtnState(isBlock);
        }

        //修改按钮状态
        private void ChangeFlowerBtnState(Boolean isBlock)
        {
        }

        ///<summary>
        ///显示属性面板
        ///</summary>
        private void ShowProperty()
        {
            // guildId 0 shows the RolePropView.NoAssist word instead of a guild name.
            if (Singleton<RoleMode>.Instance.otherAttr[0].guildId == 0)
            {
                lab_fml.text = LanguageManager.GetWord("RolePropView.NoAssist");
            }
            else
            {
                lab_fml.text = Singleton<RoleMode>.Instance.otherAttr[0].guildName.ToString();
            }

            // The attack type chooses the attack range and the two hurt lines. For example, a
            // physical role with AttPMin 120 and AttPMax 150 shows the physical-attack word
            // followed by "：120-150".
            Boolean isPhy = roleVo.AttType == AttType.phy;

            // lab_attr1 gets eight rows and lab_attr2 below gets seven, joined by "\n" in a fixed
            // order.
            lab_attr1.text =
                RoleVoAttrFormat(PropertyConst.hp) + "\n" +
                (isPhy ? ColorUtils.SetTextColor(LanguageManager.GetWord("RolePropView.wugongji"), "：" + roleVo.AttPMin + "-" + roleVo.AttPMax) : ColorUtils.SetTextColor(LanguageManager.GetWord("RolePropView.mogongji"), "：" + roleVo.AttMMin + "-" + roleVo.AttMMax)) + "\n" +
                RoleVoAttrFormat(PropertyConst.def_p) + "\n" +
                RoleVoAttrFormat(PropertyConst.hit) + "\n" +
                RoleVoAttrFormat(PropertyConst.crit) + "\n" +
                RoleVoAttrFormat(PropertyConst.hurt_re_p) + "\n" +
                (isPhy ? RoleVoAttrFormat(PropertyConst.hurt_p) : RoleVoAttrFormat(PropertyConst.hurt_m)) + "\n" +
                (isPhy ? RoleVoAttrFormat(PropertyConst.hurt_add_p) : RoleVoAttrFormat(PropertyConst.hurt_add_m));

            lab_attr2.text =
                RoleVoAttrFormat(PropertyConst.mp) + "\n" +
                RoleVoAttrFormat(PropertyConst.luck) + "\n" +
                RoleVoAttrFormat(PropertyConst.def_m) + "\n" +
                RoleVoAttrFormat(PropertyConst.dodge) + "\n" +
                RoleVoAttrFormat(PropertyConst.flex) + "\n" +
                RoleVoAttrFormat(PropertyConst.hurt_re_m) + "\n" +
                RoleVoAttrFormat(PropertyConst.hurt_final);

            // The three elemental labels show ratio, hurt and defence columns, each in the same
            // row order: fire wall, thunder, ice frost.
            lab_element_1.text = RoleVoAttrFormat(PropertyConst.ratio_fire_wall) + "\n" +
                                 RoleVoAttrFormat(PropertyConst.ratio_thunder) + "\n" +
                                 RoleVoAttrFormat(PropertyConst.ratio_ice_frost);

            lab_element_2.text = RoleVoAttrFormat(PropertyConst.hurt_fire_wall) + "\n" + 
                                 RoleVoAttrFormat(PropertyConst.hurt_thunder) + "\n" +
                                 RoleVoAttrFormat(PropertyConst.hurt_ice_frost);

            lab_element_3.text = RoleVoAttrFormat(PropertyConst.def_fire_wall) + "\n" +
                                 RoleVoAttrFormat(PropertyConst.def_thunder) + "\n" +
                                 RoleVoAttrFormat(PropertyConst.def_ice_frost);

            updateStateLevelInfo(Singleton<RoleMode>.Instance.otherAttr[0].stageLevel);
        }

        private string RoleVoAttrFormat(PropertyConst type)
        {
            return VoUtils.RoleAttrFormat(roleVo, type);
        }

        //添加或删除好友按钮
        private void onAddOrDeleteClick(GameObject go)
        {
            // Uses the same precedence as updateRelation so the action matches the label: blocked
            // removes the block, not a friend sends a request, and friend asks for confirmation.
            // The label itself is not refreshed here.
            if (Singleton<ChatMode>.Instance.FindBlockListById(Singleton<RoleMode>.Instance.otherAttr[0].id) != null)
            {
                Singleton<ChatView>.Instance.RemoveBlock(Singleton<RoleMode>.Instance.otherAttr[0].id);
            }
            else if (!isFriend)
            {
                Singleton<FriendControl>.Instance.SendFriendAskInfo((Singleton<RoleMode>.Instance.otherAttr[0]).id);
            }
            else
            {
                // The player's name fills the OtherPropertyView_1900 format; the lambda reads
                // otherAttr[0] again when the user confirms, then sends the delete and closes
                // OtherInfoView.
                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("OtherPropertyView_1900"), Singleton<RoleMode>.Instance.otherAttr[0].name), "SELECT_ONE", () => {
                    Singleton<FriendControl>.Instance.SendDeleteFriendInfo((Singleton<RoleMode>.Instance.otherAttr[0]).id);
                    Singleton<OtherInfoView>.Instance.CloseView();
                });
            }
        }

        //送花按钮
        private void OnFlowerClick(GameObject go)
        {
            // The id is read before OtherInfoView and all other views are closed, and is then
            // passed to FlowerView.
            ulong playerId = Singleton<RoleMode>.Instance.otherAttr[0].id;
            Singleton<OtherInfoView>.Instance.CloseView();

            ViewManager.CloseAllView();
            
            Singleton<FlowerView>.Instance.OpenView(playerId);
        }

        // 套装信息
        private void ShowSuitInfo()
        {
            // item0 is the template for new rows and is kept hidden.
            GameObject itemModel = NGUITools.FindChild(SuitScrollView.gameObject, "item0");
            itemModel.SetActive(false);
            SuitDic.Clear();
            List<PCustomDataType.PGoods> tmpEquipArray = Singleton<RoleMode>.Instance.otherList;
            // Counts pieces per suit and skips goods whose suit_id is 0. For example, three items
            // of suit 5 and one of suit 7 give {5:3, 7:1}.
            foreach (var item in tmpEquipArray)
            {
                var equipVo = BaseDataMgr.instance.getEquipVo(item.goodsId);
                if (equipVo.suit_id != 0)
                {
                    if (SuitDic.ContainsKey(equipVo.suit_id))
                    {
                        SuitDic[equipVo.suit_id] = SuitDic[equipVo.suit_id] + 1;
                    }
                    else
                    {
                        SuitDic[equipVo.suit_id] = 1;
                    }
                }
            }
            if (SuitDic.Count == 0)
            {
                SuitNoTxt.gameObject.SetActive(true);
            }
            else
            {
                SuitNoTxt.gameObject.SetActive(false);
            }
            string tmpStr = string.Empty;
            Vector3 gapPos = Vector3.zero;
            int activeCount = 0;
            // Every existing child is hidden first so rows from a previously viewed player do not
            // remain visible.
            for (activeCount = 0; activeCount < SuitScrollView.transform.childCount; activeCount++)
            {
                SuitScrollView.transform.GetChild(activeCount).gameObject.SetActive(false);
            }
            activeCount = 0;

            List<KeyValuePair<int, int>> sortList = new List<KeyValuePair<int, int>>();
            foreach (KeyValuePair<int, int> item in SuitDic)
            {
                sortList.Add(item);
            }
            // Rows are shown in ascending suit id order.
            sortList.Sort(delegate (KeyValuePair<int, int> a, KeyValuePair<int, int> b)
            {
                return a.Key - b.Key;
            });

            foreach (KeyValuePair<int, int> item in sortList)
            {
                GameObject go;
                // Reuses the child at activeCount when one exists, otherwise clones itemModel;
                // activeCount advances in both branches.
                if (activeCount < SuitScrollView.transform.childCount)
                {
                    go = SuitScrollView.transform.GetChild(activeCount++).gameObject;
                }
                else
                {
                    activeCount++;
                    go = NGUITools.AddChild(SuitScrollView.gameObject, itemModel);
                }
                go.SetActive(true);
                UILabel suitname = NGUITools.FindInChild<UILabel>(go, "suitname");
                UILabel suittxt = NGUITools.FindInChild<UILabel>(go, "suittxt");

                // The suit's tiers are keyed by the piece count they need, and the first entry
                // supplies the suit name. A tier is green when the owned count reaches its key,
                // otherwise grey; with 3 pieces and tiers 2 and 4, tier 2 is green and tier 4 is
                // grey.
                var suitVo = BaseDataMgr.instance.getSuitAttrVo(item.Key);
                bool isName = true;
                foreach (KeyValuePair<int, SysSuitAttrVo> kp in suitVo)
                {
                    if (isName)
                    {
                        isName = false;
                        suitname.text = string.Format("[FED600]{0}[-]", kp.Value.name + LanguageManager.GetWord("OtherPropertyView_500"));
                    }
                    if (item.Value >= kp.Key)
                    {
                        tmpStr += string.Format("[00d124]{0}[-]", GetSuitString(kp.Value) + "\n");
                    }
                    else
                    {
                        tmpStr += string.Format("[7c7c7c]{0}[-]", GetSuitString(kp.Value)) + "\n";
                    }
                }
                suittxt.text = tmpStr;
                tmpStr = string.Empty;

                // Rows stack downward: each row is placed at gapPos, then y drops by the name and
                // text heights. With heights 30 and 60, the next row sits 90 lower.
                go.transform.localPosition = gapPos;
                gapPos.y -= suitname.height + suittxt.height;
            }
            // Resets the scroll position after the rows are rebuilt.
            SuitScrollView.ResetPosition();
        }

        /// <summary>
        /// A skill of 0 means an attribute bonus: attr[0] is the attribute id, attr[1] selects the
        /// format and attr[2] is the amount. Format 0 uses OtherPropertyView_600 with the raw
        /// amount; any other value uses OtherPropertyView_700 with the amount divided by 100, so
        /// 250 becomes 2.5. A nonzero skill uses OtherPropertyView_800 with the skill's
        /// description, and need is the first argument in every case.
        /// </summary>
        private string GetSuitString(SysSuitAttrVo SuitVo)
        {
            string tierText = string.Empty;
            if (SuitVo.skill == 0)
            {
                switch ((int)SuitVo.attr[1])
                {
                    case 0:
                        tierText = string.Format(LanguageManager.GetWord("OtherPropertyView_600"), SuitVo.need, VoUtils.GetRoleAttr((int)SuitVo.attr[0]), SuitVo.attr[2]);
                        break;
                    case 1:
                    case 2:
                    default:
                        tierText = string.Format(LanguageManager.GetWord("OtherPropertyView_700"), SuitVo.need, VoUtils.GetRoleAttr((int)SuitVo.attr[0]), SuitVo.attr[2] / 100f);
                        break;
                }
            }
            else
            {
                SysSkillBaseVo skillBaseVO = BaseDataMgr.instance.GetSysSkillBaseVo((uint)SuitVo.skill);
                tierText = string.Format(LanguageManager.GetWord("OtherPropertyView_800"), SuitVo.need, skillBaseVO.desc);
            }
            return tierText;
        }
    }
}
