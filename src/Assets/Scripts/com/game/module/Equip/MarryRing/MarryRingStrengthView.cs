/*
 * Hosts the ring strengthening screen and switches among three areas: the draw panel
 * (MarryRingPropGet), the result panel (MarryRingPropResult) and a list of drawn properties for
 * automatic drawing. Which area shows depends on MarryRingMode's drawn position, its strength
 * list, and the IsAutoStrength and isDrawAction flags; updateView and updateAutoStrengthList both
 * recompute it. Automatic drawing starts from the colour dialog, or directly when "do not ask
 * again" was ticked after a colour was chosen. Update then sends one request at a time, waiting
 * for model code 3 or 4 to clear IsAutoSend, and stops at nine or more entries. Model, role and
 * goods events refresh the labels while handlers are registered.
 */
using UnityEngine;
using com.game.module.test;
using com.game.consts;
using System;
using System.Collections.Generic;
using PCustomDataType;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.Public.Confirm;
using Com.Game.Module.Role;
using com.game.module.Role;
using com.game.Public.Rules;
namespace Assets.Scripts.com.game.module.Equip.MarryRing
{
    public class MarryRingStrengthView : BaseView<MarryRingStrengthView>
    {
        private UILabel prop1;
        private UILabel prop2;
        private UILabel times;
        private MarryRingPropGet panel1;
        private MarryRingPropResult panel2;
        private Button btn_rule;
        private GameObject okPanel;
        private UIInput inputDel;
        //自动抽取
        private GameObject panelStrengthList;
        private List<StrengthItem> listStrengthItem;
        /// <summary>
        /// While true, Update keeps sending automatic draws. It is cleared by the stop button and
        /// when the strength list reaches nine entries.
        /// </summary>
        public bool IsAutoStrength = false;
        /// <summary>
        /// Set after each automatic draw request and cleared by model code 3 or 4; while true,
        /// Update sends nothing more.
        /// </summary>
        public bool IsAutoSend = false;
        /// <summary>
        /// Second argument of the automatic draw: 4, 5 or 6, set by the purple, orange and red
        /// buttons.
        /// </summary>
        public int m_AutoColor;
        /// <summary>
        /// Countdown decremented in Update; an automatic request is sent only once it is at or
        /// below zero. The stop button resets it to 0.
        /// </summary>
        private float f_AutoTime;
        private Button btn_Throw;
        private Button btn_Strength;
        private Button btn_Stop;
        private GameObject m_ColorView;
        private UISprite stoneIcon2;
        private UILabel lab_spendTen;
        public UIToggle passTips;

        private int tipsStatus = 0;    //提示框状态值更改   0未点击     1紫    2橙   3红
        /// <summary>
        /// Mirrors the passTips toggle. Together with a non-zero tipsStatus, it lets AutoStrength
        /// skip the colour dialog and reuse the last colour.
        /// </summary>
        private bool isPassTipStatus = false;

        /// <summary>
        /// Set by the draw panel when a single draw is sent, and cleared one second after its spin
        /// ends. While true, the draw panel stays shown even when a position exists.
        /// </summary>
        public bool isDrawAction { get; set; }

        public override string url
        {
            get
            {
                return "UI/Equip/MarryRingStrengthView.assetbundle";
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

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            prop1 = FindInChild<UILabel>("baseAttr/1");
            prop2 = FindInChild<UILabel>("baseAttr/2");
            times = FindInChild<UILabel>("times");
            btn_rule = FindInChild<Button>("rules");
            btn_rule.onClick = OpenDescView;

            // Both sub-panels are created here and bound to the panel1 and panel2 children. panel1
            // gets this view as parent, which its draw and spin-end code rely on.
            panel1 = new MarryRingPropGet();
            panel1.parent = this;
            panel2 = new MarryRingPropResult();
            panel1.gameObject = this.FindChild("panel1");
            panel2.gameObject = this.FindChild("panel2");
            // Closing is refused while panel1.isPlaying is true, that is, from the start of a spin
            // until one second after it ends.
            FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                if (panel1.isPlaying)
                {
                    return;
                }
                CloseView();
            };

            //洗练
            okPanel = this.FindChild("okPanel");
            okPanel.SetActive(false);
            // This button only opens the confirmation panel and fills its input with a localized
            // word; the reset itself is requested in onReset on submit.
            FindInChild<Button>("btnReset").onClick = (GameObject o) =>
            {
                okPanel.SetActive(true);
                inputDel.value = LanguageManager.GetWord("MarryRingStrengthView_200");
            };
            FindInChild<Button>("okPanel/btn_close").onClick = (GameObject o) =>
            {
                okPanel.SetActive(false);
            };
            inputDel = FindInChild<UIInput>("okPanel/input");
            EventDelegate.Add(this.inputDel.onSubmit, new EventDelegate.Callback(this.onReset));

            //自动抽取
            panelStrengthList = this.FindChild("panelStrengthList");
            panelStrengthList.SetActive(false);
            btn_Throw = FindInChild<Button>("panelStrengthList/btnThrow");
            btn_Throw.onClick = (GameObject o) =>
            {
                // Discarding the automatic list sends sendStrength with false, mode 2 and no
                // indices.
                Singleton<MarryRingControl>.Instance.sendStrength(false, 2, null);
            };
            btn_Strength = FindInChild<Button>("panelStrengthList/btnStrength");
            btn_Strength.onClick = saveStrength;
            btn_Stop = FindInChild<Button>("panelStrengthList/btnStop");
            btn_Stop.onClick = (GameObject o) =>
            {
                // Stopping clears IsAutoStrength and redraws the list, which swaps the stop button
                // back to discard and save.
                f_AutoTime = 0;
                IsAutoStrength = false;
                updateAutoStrengthList();
            };
            stoneIcon2 = panelStrengthList.FindInChild<UISprite>("spendBatch/lsicon");
            lab_spendTen = panelStrengthList.FindInChild<UILabel>("spendBatch");
            stoneIcon2.atlas = Singleton<AtlasManager>.Instance.GetAtlas(AtlasName.CommonIcon);
            stoneIcon2.spriteName = ((uint)MagicNumDef.STONE_1_ID_100120).ToString();

            //自动抽取--选择提示框
            m_ColorView = this.FindChild("ColorView");
            m_ColorView.SetActive(false);
            m_ColorView.FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                m_ColorView.SetActive(false);
            };
            // Each colour button stores its colour value and the matching tipsStatus (1, 2 or 3),
            // so AutoStrength can reuse the choice later. StatAutoStrength hides this dialog.
            m_ColorView.FindInChild<Button>("btn_purple").onClick = (GameObject o) =>
            {
                m_AutoColor = 4;
                StatAutoStrength();
                tipsStatus = 1;
            };
            m_ColorView.FindInChild<Button>("btn_oriange").onClick = (GameObject o) =>
            {
                m_AutoColor = 5;
                StatAutoStrength();
                tipsStatus = 2;
            };
            m_ColorView.FindInChild<Button>("btn_red").onClick = (GameObject o) =>
            {
                m_AutoColor = 6;
                StatAutoStrength();
                tipsStatus = 3;
            };

            //自动抽取--选择提示框下不再提示
            passTips = FindInChild<UIToggle>("ColorView/notTips/ckb_danxuan_gou");
            passTips.onChange.Add(new EventDelegate(new EventDelegate.Callback(IsPassTips)));

            listStrengthItem = new List<MarryRingStrengthView.StrengthItem>();
            byte _index = 0;
            // Each grid child becomes a StrengthItem and is renamed to its zero-based index ("0",
            // "1", ...), which selectItem parses back to find the item.
            foreach (Transform t in this.FindInChild<Transform>("panelStrengthList/grid"))
            {
                StrengthItem item = new StrengthItem();
                item.Init(t.gameObject);
                t.gameObject.name = _index.ToString();
                _index++;
                listStrengthItem.Add(item);

                t.GetComponent<UIWidgetContainer>().onClick = selectItem;
            }

        }
        /// <summary>
        /// Copies the toggle value into isPassTipStatus on every change.
        /// </summary>
        private void IsPassTips()
        {
            if (this.passTips.value)
            {
                isPassTipStatus = true;
            }
            else
            {
                isPassTipStatus = false;
            }
        }
        //选中
        private void selectItem(GameObject go)
        {
            // The index comes from the renamed grid child, so it matches the position in
            // listStrengthItem.
            byte index = byte.Parse(go.name);
            StrengthItem strengthItem = this.listStrengthItem[index];
            if (!strengthItem.Select)
            {
                if (strengthItem.b_IsNull)
                {
                    return;
                }
                byte _selectCount = 0; //被选中的属性数量
                foreach (var item in listStrengthItem)
                {
                    if (item.Select)
                    {
                        _selectCount += 1;
                    }
                }
                // A new selection is allowed only while the selected count is below the remaining
                // times. Example: with 2 remaining and 2 already selected, 2 <= 2 shows the
                // message and refuses. Empty slots are refused before this, and deselecting is
                // always allowed.
                if (MarryRingMode.Instance.getRemainTime() <= _selectCount)
                {
                    MessageManager.Show(LanguageManager.GetWord("MarryRingStrengthView_300"));
                    return;
                }
                strengthItem.Select = true;
            }
            else
            {
                strengthItem.Select = false;
            }
        }
        //保存
        private void saveStrength(GameObject go)
        {
            // Does nothing when the model's strength list is empty.
            if (Singleton<MarryRingMode>.Instance.StrengthList.Count <= 0)
                return;

            List<byte> listIndex = new List<byte>();
            for (byte i = 0; i < listStrengthItem.Count; i++)
            {
                if (listStrengthItem[i].Select)
                {
                    listIndex.Add(i);
                }
            }

            // With nothing selected, a confirm dialog is shown, and the request is sent with the
            // empty index list only if the player confirms.
            if (listIndex.Count == 0)
            {                
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MarryRingStrengthView_400"), string.Empty, () =>
                {
                    Singleton<MarryRingControl>.Instance.sendStrength(true, 2, listIndex);
                }, string.Empty, null, string.Empty, null);
                return;
            }
            Singleton<MarryRingControl>.Instance.sendStrength(true, 2, listIndex);
        }

        private void onReset()
        {
            // Upper-casing makes "ok" and "Ok" match as well; any other text does nothing.
            string input = inputDel.value.ToUpperInvariant();
            if (input == "OK")
            {
                Singleton<MarryRingControl>.Instance.Reset();
            }
        }

        public void OpenDescView(GameObject go)
        {
            RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), (int)FunctionOpenDef.MARRY_DEVELOP_ID_229);
        }

        /// <summary>
        /// updateAutoStrengthList runs last, so its panel visibility overrides the one set by
        /// updateView.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            updateView();
            updateStrengthNum();
            updateAttr();
            updateAutoStrengthList();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // The same DataUpdated handler serves both MarryRingMode and GoodsMode and tells them
            // apart by sender.
            Singleton<MarryRingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += RoleDataUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<MarryRingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= RoleDataUpdate;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Player upgrades refresh the remaining-times label; equipment updates refresh the two
        /// base attribute labels.
        /// </summary>
        private void RoleDataUpdate(object sender, int code)
        {
            if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                updateStrengthNum();
            }
            else if (code == Singleton<RoleMode>.Instance.UPDATE_EQUIP)
            {
                updateAttr();
            }
        }

        private void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MarryRingMode>.Instance)
            {
                // 1003 redraws the draw and result panels, 1002 refreshes the remaining times, and
                // 3 and 4 clear IsAutoSend and rebuild the list. 2 and any other code are ignored.
                switch (code)
                {
                    case 1003:
                        updateView();
                        break;
                    case 1002:
                        updateStrengthNum();
                        break;
                    case 2:
                        break;
                    case 3:
                        IsAutoSend = false;
                        updateAutoStrengthList();
                        break;
                    case 4:
                        IsAutoSend = false;
                        updateAutoStrengthList();
                        break;

                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // Only goods changes refresh the stone counts in the draw panel.
                if (code == GoodsMode.Instance.UPDATE_GOODS)
                {
                    panel1.UpdateSpend();
                }
            }
        }

        //有新属性后刷新属性列表
        public void updateAutoStrengthList()
        {
            List<PEquipAppraise> strengthList = Singleton<MarryRingMode>.Instance.StrengthList;

            // Example: with an empty list, no automatic run and drawn position 3, showPanel1 is
            // false unless isDrawAction is set, so the result panel shows. Any list entry or a
            // running automatic draw shows the list area instead.
            bool showPanel1 = isDrawAction || Singleton<MarryRingMode>.Instance.getPos() == 0;
            //控制开始按钮
            if (IsAutoStrength)
            {
                btn_Throw.SetActive(false);
                btn_Strength.SetActive(false);
                btn_Stop.SetActive(true);
                lab_spendTen.SetActive(true);
            }
            else
            {
                btn_Throw.SetActive(true);
                btn_Strength.SetActive(true);
                btn_Stop.SetActive(false);
                lab_spendTen.SetActive(false);
            }

            //控制界面切换
            if ((strengthList == null || strengthList.Count == 0) && !IsAutoStrength)
            {
                panel1.gameObject.SetActive(showPanel1);
                panel2.gameObject.SetActive(!showPanel1);
                panelStrengthList.SetActive(false);
            }
            else
            {
                panel1.gameObject.SetActive(false);
                panel2.gameObject.SetActive(false);
                panelStrengthList.SetActive(true);
            }
            //重铸列表
            for (int i = 0; i < listStrengthItem.Count; i++)
            {
                StrengthItem strengthItem = listStrengthItem[i];
                // Every call clears all selections, fills items from the list in order and blanks
                // the rest, which marks them b_IsNull.
                strengthItem.Select = false;
                // strengthList is read without a null check, so a null StrengthList throws despite
                // the check above.
                if (i < strengthList.Count)
                {
                    strengthItem.setInfo(strengthList[i]);
                }
                else
                {
                    strengthItem.setInfo(null);
                }
            }

            updateStrengthNum();
        }

        /// <summary>
        /// Uses the same layout and fill as updateAutoStrengthList, but without isDrawAction, the
        /// automatic-mode buttons or the remaining-times refresh.
        /// </summary>
        private void updateStrengthList()
        {
            List<PEquipAppraise> strengthList = Singleton<MarryRingMode>.Instance.StrengthList;
            bool showPanel1 = Singleton<MarryRingMode>.Instance.getPos() == 0;
            if (strengthList.Count == 0)
            {
                panel1.gameObject.SetActive(showPanel1);
                panel2.gameObject.SetActive(!showPanel1);
                panelStrengthList.SetActive(false);
            }
            else
            {
                panel1.gameObject.SetActive(false);
                panel2.gameObject.SetActive(false);
                panelStrengthList.SetActive(true);
            }
            for (int i = 0; i < listStrengthItem.Count; i++)
            {
                StrengthItem strengthItem = listStrengthItem[i];
                strengthItem.Select = false;
                if (i < strengthList.Count)
                {
                    strengthItem.setInfo(strengthList[i]);
                }
                else
                {
                    strengthItem.setInfo(null);
                }
            }
        }
        //更新属性
        private void updateAttr()
        {
            // The first two strings go to the base attribute labels, so getRingAttrs must return
            // at least two.
            string[] strs = Singleton<MarryRingMode>.Instance.getRingAttrs();
            prop1.text = strs[0];
            prop2.text = strs[1];
        }
        //更新次数
        private void updateStrengthNum()
        {
            times.text = string.Format(LanguageManager.GetWord("MarryRingStrengthView_100"),Singleton<MarryRingMode>.Instance.getRemainTime());
        }

        //自动抽取
        public void AutoStrength()
        {
            if (isPassTipStatus && tipsStatus != 0)
            {
                switch (tipsStatus)
                {
                    case 1:
                        m_AutoColor = 4;
                        StatAutoStrength();
                        Debug.Log("Debug：" + tipsStatus);
                        break;
                    case 2:
                        m_AutoColor = 5;
                        StatAutoStrength();
                        Debug.Log("Debug：" + tipsStatus);
                        break;
                    case 3:
                        m_AutoColor = 6;
                        StatAutoStrength();
                        Debug.Log("Debug：" + tipsStatus);
                        break;
                }
            }
            else
            {
                m_ColorView.SetActive(true);
            }
        }
        public void StatAutoStrength()
        {
            // Only switches the layout and sets IsAutoStrength; the next Update sends the first
            // request once IsAutoSend is false.
            m_ColorView.SetActive(false);
            panel1.gameObject.SetActive(false);
            panel2.gameObject.SetActive(false);
            panelStrengthList.SetActive(true);
            IsAutoStrength = true;
        }

        public override void Update()
        {
            
            if (IsAutoStrength)
            {
                // This check comes before sending, so at nine or more entries no further request
                // goes out and the list is shown with its normal buttons.
                if (Singleton<MarryRingMode>.Instance.StrengthList.Count >= 9)
                {
                    IsAutoStrength = false;
                    updateAutoStrengthList();
                    return;
                }
                f_AutoTime -= Time.deltaTime;
                if (f_AutoTime <= 0 && !IsAutoSend)
                {
                    Debug.Log("AutoStrength");
                    Singleton<MarryRingControl>.Instance.sendDraw(2,(byte)m_AutoColor);
                    IsAutoSend = true;

                    // The stone label is refreshed right after sending and shows the bag count at
                    // the time of the request.
                    int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)MagicNumDef.STONE_1_ID_100120);
                    lab_spendTen.text = count.ToString();
                    lab_spendTen.color = count < 1 ? ColorConst.RED_COLOR : ColorConst.GREEN_COLOR;
                }
            }
        }

        public void updateView()
        {
            // Exactly one sub-panel is shown, and only the visible one is updated. Example: pos 0
            // shows panel1 even without a draw action.
            bool showPanel1 = isDrawAction || Singleton<MarryRingMode>.Instance.getPos() == 0;
            panel1.gameObject.SetActive(showPanel1);
            panel2.gameObject.SetActive(!showPanel1);
            if (showPanel1)
            {
                this.panel1.updateView();
            }
            else
            {
                this.panel2.updateView();
            }
        }

        /// <summary>
        /// Writes the given value into the same text that updateStrengthNum uses, without reading
        /// the model.
        /// </summary>
        public void updateTimes(int value)
        {
            this.times.text = string.Format(LanguageManager.GetWord("MarryRingStrengthView_100"), value);
        }

        public void updateProp()
        {

        }
        /// <summary>
        /// Wraps one grid child: a background sprite whose name marks selection, a "choose" marker
        /// and a text label. b_IsNull stays true until setInfo gets a non-null entry.
        /// </summary>
        private class StrengthItem
        {
            private UISprite bg;
            private GameObject goChoose;

            private UILabel attr;

            private bool isSelect;//是否选中
            public bool b_IsNull = true;//是否是空属性

            public StrengthItem()
            {

            }
            //是否选中
            public bool Select
            {
                get
                {
                    return this.isSelect;
                }
                set
                {
                    // Setting Select always updates the marker and background, so Init must have
                    // run first.
                    this.isSelect = value;
                    goChoose.SetActive(value);
                    bg.spriteName = value ? "diban07" : "diban06";
                }
            }

            public void Init(GameObject go)
            {
                bg = go.GetComponent<UISprite>();
                goChoose = go.FindChild("choose");
                attr = go.FindInChild<UILabel>("attr");
                Select = false;
            }

            public void setInfo(PEquipAppraise vo)
            {
                if (vo == null)
                {
                    b_IsNull = true;
                    attr.text = string.Empty;
                }
                else
                {
                    b_IsNull = false;
                    attr.text = Singleton<MarryRingMode>.Instance.getPropDesc((PEquipAppraise)vo);
                }
            }

        }

    }
}
