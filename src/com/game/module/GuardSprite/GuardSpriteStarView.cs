/*
 * Runs the star (refine) panel for one guard at a time, chosen by index with arrow buttons or from
 * a pop-up list. Five slot buttons pick a refine position, and a slot can be selected only when
 * the guard's level reaches GuardSpriteMode.LockLvl for it. Each of four attribute rows can be
 * locked. A refine needs one 100506 item plus one 100507 item per locked row, and it sends guard
 * id, position, locked row indexes, auto-buy flags, isAuto and color through ApplyGuard. The
 * UPDATE_GUARD_REFINE reply patches the cached refine data and redraws the rows. While isAuto is
 * true the panel keeps sending refines until an unlocked row reaches quality color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using Assets.Scripts.com.game.module.Role;
using com.game.manager;
using com.game.data;
using PCustomDataType;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.Public.Confirm;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Message;
using com.game.module.Mall;
using com.game.Public.Rules;

namespace com.game.module.GuardSprite
{
    class GuardSpriteStarView : BaseView<GuardSpriteStarView>
    {
        /// <summary>
        /// One attribute row. i_Index is its 1-based row number sent in the lock list (0 when
        /// empty), i_quality the current attribute's quality.
        /// </summary>
        class GuardStarStruct
        {
            public delegate void ClickDelegate(GuardStarStruct v);
            public ClickDelegate onClickLock;

            bool is_Lock;
            GameObject m_GameObject;
            public uint i_Index;
            public int i_quality;

            public UILabel lab_attrName;
            public UILabel lab_attrValue;
            Button btn_lock;

            /// <summary>
            /// m_Obj must be assigned before islock is used, because the islock setter writes to
            /// btn_lock, which is found here.
            /// </summary>
            public GameObject m_Obj
            {
                get
                {
                    return m_GameObject;
                }
                set
                {
                    m_GameObject = value;
                    lab_attrName = m_GameObject.FindInChild<UILabel>("attrname");
                    lab_attrValue = m_GameObject.FindInChild<UILabel>("attrvalue");
                    btn_lock = m_GameObject.FindInChild<Button>("btn_lock");
                    // The click flips the lock first and then calls onClickLock, so the callback
                    // sees the new state and may undo it.
                    btn_lock.onClick = delegate(GameObject o)
                    {
                        islock = !islock;
                        if (onClickLock != null)
                        {
                            onClickLock(this);
                        }
                    };
                    islock = false;
                }
            }

            public bool islock
            {
                get
                {
                    return is_Lock;
                }
                set
                {
                    is_Lock = value;
                    if (is_Lock)
                    {
                        btn_lock.highLight.spriteName = "frame_menu_Lock";
                        btn_lock.background.spriteName = "frame_menu_Lock";
                    }
                    else
                    {
                        btn_lock.highLight.spriteName = "frame_menu_Lock1";
                        btn_lock.background.spriteName = "frame_menu_Lock1";
                    }
                }
            }
        }

        /// <summary>
        /// One refine-position slot; its button reports i_Index, and obj_SelIcon marks the selected
        /// slot.
        /// </summary>
        class GuardLockStruct
        {
            public delegate void ClickDelegate(int index);
            public ClickDelegate onClickLock;

            GameObject m_GameObject;
            public int i_Index;
            public Button btn_lock;
            public GameObject obj_SelIcon;

            public GameObject m_Obj
            {
                get
                {
                    return m_GameObject;
                }
                set
                {
                    m_GameObject = value;
                    btn_lock = m_GameObject.FindInChild<Button>(null);
                    obj_SelIcon = NGUITools.FindChild(m_GameObject, "icon");
                    btn_lock.onClick = delegate(GameObject o)
                    {
                        if (onClickLock != null)
                        {
                            onClickLock(i_Index);
                        }
                    };
                }
            }
        }

        /// <summary>
        /// i_GuardIndex is the index given to GetGuardByIndex and is kept between openings.
        /// i_LockIndex is the 0-based selected slot, sent and matched as pos i_LockIndex + 1.
        /// </summary>
        int i_GuardIndex;
        int i_LockIndex;


        GuardStarStruct[] m_Attrs;
        GuardLockStruct[] m_Locks;

        PGuard m_guard;
        public Button btn_right;
        public Button btn_left;
        public UILabel lab_star;
        public UILabel lab_lock;
        public UISprite icon_star;
        public UISprite icon_lock;

        // 自动购买
        UIToggle ckbAutoBuyStarItem;
        UIToggle ckbAutoBuyLockItem;

        // 模型展示
        SpinWithMouse modelSpin;
        Button modelContianer;
        GuardDisplay guardDisplay;
        SysGuardVo guardVO;

        // 宠物描述
        public UILabel lab_desc;


        // 宠物选择菜单
        public GameObject m_SpriteListObj;
        public UIGrid m_SpriteListGrid;
        public GameObject m_SpriteListItem;
        public Button btn_SpriteSelect;

        Button btn_up;
        Button btn_autoUp;
        Button btn_stop;
        Button btnZhuxin;

        public bool isAuto;

        /// <summary>
        /// Quality at or above which an unlocked row stops auto refining; passed to ApplyGuard. It
        /// is static, so every instance shares it.
        /// </summary>
        public static int color = 4;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 247; }
        }

        public virtual bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            btn_right = FindInChild<Button>("arrowBtn/right");
            btn_left = FindInChild<Button>("arrowBtn/left");
            lab_desc = FindInChild<UILabel>("lab_desc");
            lab_star = FindInChild<UILabel>("goods/lab_star");
            lab_lock = FindInChild<UILabel>("goods/lab_lock");
            ckbAutoBuyStarItem = FindInChild<UIToggle>("goods/autoBuyStar");
            ckbAutoBuyLockItem = FindInChild<UIToggle>("goods/autoBuyLock");

            icon_star = FindInChild<UISprite>("goods/icon_star");
            icon_lock = FindInChild<UISprite>("goods/icon_lock");
            // Item 100506 is the per-refine cost and 100507 the per-locked-row cost; the same ids
            // are read in UpdateDesc, isStar and isLock.
            ItemSpriteExt.SetItemIcon(icon_star, 100506L);
            ItemSpriteExt.SetItemIcon(icon_lock, 100507L);

            FindInChild< Button>("rule").onClick= ( GameObject o )=>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            btn_right.onClick = (GameObject o) => 
            {
                // Stops at the last active guard: with 3 active guards and index 2, 2 + 1 >= 3, so
                // the click is ignored.
                if (i_GuardIndex + 1 >= Singleton<GuardSpriteMode>.Instance.guardInfo.activeList.Count)
                {
                    return;
                }
                i_GuardIndex++;
                InitSpirits();
            };
            btn_left.onClick = (GameObject o) =>
            {
                if (i_GuardIndex - 1 < 0)
                {
                    return;
                }
                i_GuardIndex--;
                InitSpirits();
            };

            btn_SpriteSelect = FindInChild<Button>("btn_select");

            // The lambda reads m_SpriteListObj only when clicked, so assigning that field a few
            // lines later is in time.
            btn_SpriteSelect.onClick = (GameObject o) =>
            {
                m_SpriteListObj.SetActive(true);
            };

            m_SpriteListObj = FindChild("spriteTips");
            m_SpriteListObj.SetActive(false);

            m_SpriteListObj.FindInChild<UIWidgetContainer>("mask").onClick = (GameObject o) =>
            {
                m_SpriteListObj.SetActive(false);
            };
            m_SpriteListGrid = m_SpriteListObj.FindInChild<UIGrid>("items");
            m_SpriteListItem = NGUITools.FindChild(m_SpriteListObj, "items/0");


            modelSpin = FindInChild<SpinWithMouse>("modelContianer");
            modelContianer = FindInChild<Button>("modelContianer");
            // 精炼属性
            m_Locks = new GuardLockStruct[5];
            for (int i = 0; i < 5; i++)
            {
                m_Locks[i] = new GuardLockStruct();
                m_Locks[i].m_Obj = FindChild("locks/btn_lock" + i.ToString());
                m_Locks[i].i_Index = i;
                m_Locks[i].onClickLock = delegate(int o)
                {
                    if (m_guard.lvl >= Singleton<GuardSpriteMode>.Instance.LockLvl[o])
                    {
                        SetLockSelect(o);
                        UpdateAttr();
                        UpdateDesc();
                    }
                    else
                    {
                        ConfirmMgr.Instance.ShowOkAlertClose(LanguageManager.GetWord("GuardSpriteStarView_100"), "OK", null, "");
                    }
                }; 
            }

            // 精炼
            m_Attrs = new GuardStarStruct[4];
            // Four rows. onClickLock is UpdateDesc, which receives the clicked row so it can
            // refuse a fourth lock.
            for (int i = 0; i < 4; i++)
            {
                m_Attrs[i] = new GuardStarStruct();
                m_Attrs[i].m_Obj = FindChild("attrs/item" + i.ToString());
                m_Attrs[i].onClickLock = UpdateDesc;
            }


            // btn_updateRefine
            btn_up = FindInChild<Button>("btn_up");
            btn_up.onClick = delegate(GameObject o)
            {
                // A manual refine clears isAuto, so its reply does not start a chain of further
                // refines.
                isAuto = false;
                OnClick_UpdateRefine(null);
            };

            btn_autoUp = FindInChild<Button>("btn_autoUp");

            btn_stop = FindInChild<Button>("btn_stop");

            btnZhuxin = FindInChild<Button>("btn_zhuxin");
            btnZhuxin.SetActive(GameConfig.isFuncOpen(278));

            btn_autoUp.onClick = OnAutoUp;
            btn_stop.onClick = OnStop;
            btnZhuxin.onClick = OnZhuxin;

            // The stop button stays hidden until SetButton(true) shows it during auto refining.
            btn_stop.SetActive(false);

            // Runs before any guard is loaded; it only reads row lock states and bag counts.
            UpdateDesc();
            UpdateSpriteList();
        }

        /// <summary>
        /// true means auto refining: only stop is shown. false shows the single and auto buttons
        /// instead.
        /// </summary>
        void SetButton(bool isWash)
        {
            btn_stop.SetActive(isWash);
            btn_up.SetActive(!isWash);
            btn_autoUp.SetActive(!isWash);
        }

        void OnStop(GameObject o)
        {
            isAuto = false;
            SetButton(false);
        }

        void OnAutoUp(GameObject o)
        {
            Singleton<GuardSpriteAutoChangeView>.Instance.OpenView();
        }
        void OnZhuxin(GameObject o)
        {
            if (m_guard == null) return;
            if (Singleton<GuardSpriteMode>.Instance.CheckCanZhuxin(m_guard))
            {
                Singleton<GuardSpriteZhuxinView>.Instance.OpenView(m_guard.id);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuardSpriteStarView_500"));
            }
        }

        protected override void HandleAfterOpenView()
        {
            SetButton(false);
            InitSpirits();
            UpdateSpriteList();      
        }

        /// <summary>
        /// Every guard change passes through here. It reloads m_guard, styles each slot by level,
        /// selects slot 0 (which also clears row locks), then redraws rows, costs and the model.
        /// </summary>
        void InitSpirits()
        {
            m_guard = Singleton<GuardSpriteMode>.Instance.GetGuardByIndex(i_GuardIndex);
            for (int i = 0; i < m_Locks.Length; i++)
            {
                if (m_guard.lvl >= Singleton<GuardSpriteMode>.Instance.LockLvl[i])
                {
                    SetLockDisable(i, false);
                }
                else
                {
                    SetLockDisable(i, true);
                }
            }
            SetLockSelect(0);
            UpdateAttr();
            UpdateDesc();

            LoadModel();
        }

        /// <param name="actIndex">序号</param>
        /// <param name="isAct">是否可用</param>
        void SetLockDisable(int actIndex, bool isAct = false)
        {
            Button btn = m_Locks[actIndex].btn_lock;
            if (!isAct)
            {
                btn.background.spriteName = "suo3";
                btn.background.SetDimensions(51, 45);

                btn.highLight.spriteName = "suo3";
                btn.highLight.SetDimensions(51, 45);
            }
            else
            {
                btn.background.spriteName = "suo2";
                btn.background.SetDimensions(38, 45);

                btn.highLight.spriteName = "suo2";
                btn.highLight.SetDimensions(38, 45);
            }
        }

        /// <summary>
        /// Also unlocks every row, so row locks never carry over to another slot or guard.
        /// </summary>
        void SetLockSelect(int index)
        {
            foreach (GuardLockStruct v in m_Locks)
            {
                if(v.i_Index == index)
                {
                    v.obj_SelIcon.SetActive(true);
                    i_LockIndex = v.i_Index;
                }
                else
                {
                    v.obj_SelIcon.SetActive(false);
                }
            }
            foreach (GuardStarStruct v in m_Attrs)
            {
                v.islock = false;
            }
        }

        void UpdateAttr()
        {
            m_guard = Singleton<GuardSpriteMode>.Instance.GetGuardByIndex(i_GuardIndex);
            // Slot 0 reads the refine entry with pos 1, and so on.
            PGuardRefine info = m_guard.refineList.Find(k => k.pos == i_LockIndex + 1);
            GuardStarStruct v;
            // Row j gets i_Index j + 1, so locked rows are reported to the server as 1 to 4.
            for (int j = 0; j < info.attrIds.Count; j++)
            {
                SysGuardStarVo vo = BaseDataMgr.instance.GetDataById<SysGuardStarVo>(info.attrIds[j]);
                v = m_Attrs[j];
                v.i_Index = (uint)(j + 1);
                v.i_quality = vo.quality;
                v.lab_attrName.text = VoUtils.GetRoleAttr(vo.attr);
                v.lab_attrValue.text = string.Format(GoodsConst.ConvertColorFormat(vo.quality), vo.value);
            }
            // With no attributes for the slot, every row shows the placeholder word with index and
            // quality 0.
            if (info.attrIds.Count == 0)
            {
                for (int j = 0; j < m_Attrs.Length; j++)
                {
                    v = m_Attrs[j];
                    v.i_Index = 0;
                    v.i_quality = 0;
                    v.lab_attrName.text = LanguageManager.GetWord("GuardSpriteStarView_200");
                    v.lab_attrValue.text = "0";
                }
            }
        }

        /// <summary>
        /// At most three rows may stay locked. With 3 locked, clicking the fourth lock makes the
        /// count 4, so that row is unlocked again and the count returns to 3. UpdateRefine also
        /// refuses to send with 4 locks.
        /// </summary>
        void UpdateDesc(GuardStarStruct v = null)
        {
            int lockCount = 0;
            for (uint i = 0; i < m_Attrs.Length; i++)
            {
                if (m_Attrs[i].islock )
                {
                    lockCount++;
                }  
            }
            if (v != null && lockCount >= m_Attrs.Length)
            {
                lockCount--;
                v.islock = false;
            }

            lab_desc.text = string.Format(LanguageManager.GetWord("GuardSpriteStarView_300"), lockCount);

            int count = 0;
            count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100507u);
            if (lockCount > count)
            {
                // "{1}/{0}" prints the bag count before the need: 2 locks and 1 item in the bag
                // shows "1/2" in red.
                lab_lock.text = ColorConst.RedText(string.Format("{1}/{0}", lockCount, count));
            }
            else
            {
                lab_lock.text = string.Format("{1}/{0}", lockCount, count);
            }
            // The star item need is fixed at 1 per refine.
            count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100506u);
            if (1 > count)
            {
                lab_star.text = ColorConst.RedText(string.Format("{0}/1", count));
            }
            else
            {
                lab_star.text = string.Format("{0}/1", count);
            }
        }

        /// <summary>
        /// Reuses existing grid children by position and clones m_SpriteListItem only for extra
        /// guards.
        /// </summary>
        void UpdateSpriteList()
        {
            List<PGuard> guards = Singleton<GuardSpriteMode>.Instance.GetGuardList();
            GameObject parentObj = m_SpriteListGrid.gameObject;
            SysGuardVo vo;
            GameObject itemObj;
            for (int i = 0; i < guards.Count; i++)
            {
                vo = BaseDataMgr.instance.GetDataById<SysGuardVo>(guards[i].id);
                if (i < parentObj.transform.childCount)
                    itemObj = parentObj.transform.GetChild(i).gameObject;
                else
                    itemObj = NGUITools.AddChild(parentObj, m_SpriteListItem);
                itemObj.SetActive(true);

                // The copy gives each click delegate its own index; capturing i would give every
                // item the loop's final value.
                int guardIndex = i;

                itemObj.FindInChild<UILabel>("name").text = vo.name;
                itemObj.FindInChild<UIWidgetContainer>(null).onClick = delegate (GameObject o)
                {
                    m_SpriteListObj.SetActive(false);
                    i_GuardIndex = guardIndex;
                    InitSpirits();
                };
            }
            // Asks the grid to lay out the items again after they were added or reused.
            m_SpriteListGrid.repositionNow = true;
        }

        public void OnClick_UpdateRefine(GameObject o)
        {
            // If isStar fails, isLock is not called; isStar's auto-buy callback runs isLock
            // itself. Otherwise the ConfirmView2.IsNotTips results for the two keys are passed as
            // the auto flags.
            if (isStar() && isLock())
            {
                UpdateRefine(ConfirmView2.IsNotTips("GUARD_ITEM_STAR"), ConfirmView2.IsNotTips("GUARD_ITEM_LOCK"));
            }
        }

        /// <summary>
        /// When no 100506 item is held, returns false. With auto-buy ticked it opens the auto-buy
        /// view, whose callback rechecks locks and sends with autostar true; otherwise it resets
        /// the buttons and opens the item guide.
        /// </summary>
        bool isStar()
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100506u) <= 0)
            {
                if (ckbAutoBuyStarItem.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(100506u, "GUARD_ITEM_STAR", true, delegate()
                    {
                        if (isLock())
                        {
                            UpdateRefine(true);
                        }
                    });
                }
                else
                {
                    SetButton(false);
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100506u);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs as many 100507 items as locked rows, so zero locks always passes. A shortage is
        /// handled like isStar's, and its auto-buy callback sends with both auto flags true.
        /// </summary>
        bool isLock()
        {
            List<uint> locks = new List<uint>();
            foreach (GuardStarStruct v in m_Attrs)
            {
                if (v.islock)
                {
                    locks.Add(v.i_Index);
                }
            }
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100507u) < locks.Count)
            {
                if (ckbAutoBuyLockItem.value)
                {
                    Singleton<MallMode>.Instance.ShowAutoBuyView(100507u, "GUARD_ITEM_LOCK", true, delegate()
                    {
                        UpdateRefine(true, true);
                    });
                }
                else
                {
                    SetButton(false);
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100507u);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects locked row indexes. An unlocked row of quality 5 or more sets canChoice, which
        /// asks for confirmation before sending; cancelling during auto restores the buttons. Four
        /// locks send nothing.
        /// </summary>
        void UpdateRefine(bool autostar = false, bool autolock = false)
        {
            bool canChoice = false;
            List<uint> locks = new List<uint>();
            foreach (GuardStarStruct v in m_Attrs)
            {
                if (v.islock)
                {
                    locks.Add(v.i_Index);
                }
                else if (v.i_quality >= 5)
                {
                    canChoice = true;

                }
            }
            if (locks.Count >= 4)
            {
                return;
            }

            if (canChoice)
            {
                ConfirmMgr.Instance.ShowSelectOneAlert2(LanguageManager.GetWord("GuardSpriteStarView_400"), "OK_CANCEL", delegate()
                {
                    Singleton<GuardSpriteMode>.Instance.ApplyGuard(m_guard.id, (byte)(i_LockIndex + 1), locks, autostar, autolock, isAuto, color);
                }, "", delegate()
                {
                    if (isAuto)
                    {
                        SetButton(false);
                    }
                }, "");
            }
            else
            {
                // During auto the stop button is shown before the request goes out.
                if (isAuto)
                {
                    SetButton(isAuto);
                }
                Singleton<GuardSpriteMode>.Instance.ApplyGuard(m_guard.id, (byte)(i_LockIndex + 1), locks, autostar, autolock, isAuto, color);
            }
        }

        #region Notify
        /// <summary>
        /// Goods updates refresh the cost labels. CancelUpdateHandler must remove both delegates.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdatedWith;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GuardSpriteMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdatedWith; ;
        }
        #endregion

        #region -- DataUpdateHandler
        /// <summary>
        ///  更新了数据 回调
        /// </summary>
        /// <param name="sender">消息发送者（一般来说就是mode自己）</param>
        /// <param name="code">更新码</param>
        public void DataUpdatedWith(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                UpdateDesc();
            }
        }


        /// <summary>
        ///  更新了数据 回调
        /// </summary>
        /// <param name="sender">消息发送者（一般来说就是mode自己）</param>
        /// <param name="code">
        ///     1004 精炼属性刷新 
        /// </param>
        /// <param name="data">数据 精炼刷新消息</param>
        public void DataUpdatedWithParam(object sender, int code, object data)
        {
            // The reply replaces attrIds of the cached refine entry with the same pos, so
            // UpdateAttr reads the new values. Any unlocked row at or above color then ends auto
            // mode. Otherwise another refine is sent, so each reply starts at most one new
            // request.
            if (code == GuardSpriteMode.UPDATE_GUARD_REFINE)
            {
                GuardRefreshRefineMsg_63_5 info = data as GuardRefreshRefineMsg_63_5;
                PGuard vo = Singleton<GuardSpriteMode>.Instance.GetGuardByID(info.guardId);
                vo.refineList.Find(k => k.pos == info.pos).attrIds = info.attrIds;

                UpdateAttr();
                UpdateDesc();
                foreach (GuardStarStruct v in m_Attrs)
                {
                    if (v.i_quality >= color && !v.islock)
                    {
                        isAuto = false;
                        SetButton(isAuto);
                    }
                }
                if (isAuto)
                {
                    OnClick_UpdateRefine(null);
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the previous display, shows the guard's name on the select button, and starts
        /// loading a new model with LoadModelComplete as callback.
        /// </summary>
        void LoadModel()
        {
            if (guardDisplay != null)
            {
                guardDisplay.Dispose();
            }
            guardVO = BaseDataMgr.instance.GetDataById<SysGuardVo>(m_guard.id);
            btn_SpriteSelect.label.text = guardVO.name;

            GuardVo vo = new GuardVo();

            vo.guardID = guardVO.id;
            vo.ModelLoadCallBack = LoadModelComplete;
            guardDisplay = DisplayCreater.CreateGuard(vo);
        }

        void LoadModelComplete(BaseDisplay go)
        {
            // If the view was hidden while the model loaded, the new display is disposed instead
            // of attached.
            if (!gameObject.activeSelf)
            {
                go.Dispose();
                return;
            }

            guardDisplay = go as GuardDisplay;
            // 自动旋转
            modelSpin.target = guardDisplay.GoBase.transform.GetChild(0);
            modelSpin.speed = 3;

            // Parents the model under the container at its origin and scales it by model_radio.
            // Effects are shown only when effect is 1, and the model is moved to layer "Mode".
            guardDisplay.GoBase.transform.parent = modelContianer.transform;
            guardDisplay.GoBase.transform.localPosition = new Vector3(0, 0, 0);
            guardDisplay.GoBase.transform.localScale = new Vector3(guardVO.model_radio, guardVO.model_radio, guardVO.model_radio);
            guardDisplay.effectControler.SetVisible(guardVO.effect == 1);
       
            NGUITools.SetLayer(guardDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            guardDisplay.GoBase.SetActive(true);
            guardDisplay.ChangeDire(3);
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing isAuto stops a reply that arrives after closing from sending another
            // refine.
            isAuto = false;
        }
    }
}
