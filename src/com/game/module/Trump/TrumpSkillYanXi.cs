/*
 * Uses a chosen skill book on one slot of the current trump. OpenView stores the book before the
 * base open, and Init relies on it. Init shows the book with its bag count and parses the book's
 * other field for the id and required count of an extra consumable, shown as have/need. It also
 * builds a 16-slot grid from the trump's learned skills and open slots. A tap selects one slot,
 * and pressing a learned skill shows its tooltip through the nested TrumpYanXiSkillTips. The study
 * button either opens a where-to-get view when the consumable is short or sends the request for
 * the selected slot. Goods updates refresh the have count.
 */
using UnityEngine;
using PCustomDataType;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Trump
{
    class TrumpSkillYanXi : BaseView<TrumpSkillYanXi>
    {
        /// <summary>
        /// Item id of the extra consumable, parsed in Init; it is passed to the get-guide view when
        /// the player is short.
        /// </summary>
        uint i_BookYXID = 0;
        /// <summary>
        /// Bag count of that consumable, refreshed on pet goods updates.
        /// </summary>
        int i_BookCount = 0;
        /// <summary>
        /// Required count, set once when Init parses it.
        /// </summary>
        int i_BookNeedCount = 0;
        /// <summary>
        /// Set by OpenView; Init uses its goodsId, and the study request sends its instance id.
        /// </summary>
        PGoods i_BookID;//使用的技能书

        GameObject m_ItemObj;
        ItemContainer m_ItemContainer;
        GameObject m_UseBookObj;
        UILabel lab_UseName;
        ItemContainer m_UseBookContainer;

        UIGrid m_SkillGrid;
        GameObject m_SkillGridItem;
        /// <summary>
        /// Rebuilt by setLearnedSkill; the study button scans it for the selected slot.
        /// </summary>
        List<TrumpYanXiSkillInfo> m_SkillList;

        public override string url
        {
            get { return "UI/Trump/TrumpSkillYanXi.assetbundle"; }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.TopLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override int panelID
        {
            get
            {
                return 281;
            }
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("rule").onClick = delegate (GameObject o) { com.game.Public.Rules.RulesView.instance.ShowWindow(this.panelID); };

            FindInChild<Button>("btnClose").onClick = delegate (GameObject o)
            {
                CloseView();
            };
            
            m_SkillGrid = FindInChild<UIGrid>("scrollview/grid");
            m_SkillGridItem = FindChild("scrollview/grid/1");

            FindInChild<Button>("btnYanxi").onClick = delegate (GameObject o)
            {
                // With too few consumables, for example 1 owned and 3 needed, only the guide opens
                // and no request is sent.
                if (i_BookCount < i_BookNeedCount)
                {
                    Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(i_BookYXID);
                    return;
                }
                
                // Selection is exclusive because each slot's click handler clears every flag
                // first. An empty open slot sends skill id 0.
                foreach (TrumpYanXiSkillInfo info in m_SkillList)
                {
                    if (info.isSelect)
                    {
                        // The trump id comes from TrumpOperationView, while the grid was drawn
                        // from TrumpInfoView's trump.
                        Singleton<TrumpControl>.Instance.sendSkillStudy(com.game.vo.TrumpVo.long2int(Singleton<TrumpOperationView>.Instance.currentTrumpVo.Id), i_BookID.id, info.i_SkillID);
                        CloseView();
                        return;
                    }
                }
                // Reached only when no slot is selected.
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TrumpSkillYanXi_100"));
                return;
            };

            // Reads i_BookID, so OpenView(PGoods) must have stored a book before Init runs.
            SysItemVo itemVo = VoUtils.GetPGoodsVo<SysItemVo>(i_BookID.goodsId);

            m_UseBookObj = FindChild("userbook/icon");
            lab_UseName = FindInChild<UILabel>("userbook/lab_name");
            m_UseBookContainer = NGUITools.AddChild<ItemContainer>(m_UseBookObj);
            m_UseBookContainer.initContainer();
            m_UseBookContainer.setGoods(i_BookID.goodsId, 0u, true);
            // The count shown is the bag count of the book's own goodsId.
            m_UseBookContainer.setItemCount((uint)Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(i_BookID.goodsId), true, false);
            m_UseBookContainer.updateGoodsSprite();
            m_UseBookContainer.SetActive(true);

            lab_UseName.text = itemVo.name;

            // Brackets are stripped and the rest is split on commas. Index 1 is the consumable id
            // and index 2 the required count; "[7,1001,3]" gives id 1001 and need 3. Fewer than
            // three parts throws IndexOutOfRangeException, and non-numeric parts throw
            // FormatException.
            string strList = itemVo.other;
            strList = strList.Replace("[", string.Empty);
            strList = strList.Replace("]", string.Empty);
            string[] tmpList = strList.Split(new char[] { ',' });
            i_BookCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(uint.Parse(tmpList[1]));
            i_BookNeedCount = int.Parse(tmpList[2]);
            i_BookYXID = uint.Parse(tmpList[1]);


            m_ItemObj = FindChild("expend/icon");
            m_ItemContainer = NGUITools.AddChild<ItemContainer>(m_ItemObj);
            m_ItemContainer.initContainer();
            m_ItemContainer.setGoods(i_BookYXID, 0u, true);
            // Shown as have/need, for example "1/3".
            m_ItemContainer.labelNumber.text = i_BookCount + "/" + i_BookNeedCount;
            m_ItemContainer.updateGoodsSprite();
            m_ItemContainer.SetActive(true);

            // This view's own tooltip panel, separate from the TrumpSkillTips singleton.
            TrumpYanXiSkillTips.Instance.init(FindChild("tips/skillTips"));

            setLearnedSkill(m_SkillGrid.gameObject, Singleton<TrumpInfoView>.Instance.currentTrumpVo);
        }

        public void OpenView(PGoods BookID)
        {
            Debug.Log("books:" + BookID);
            i_BookID = BookID;
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TrumpMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }


        void DataUpdatedWithParam(System.Object sender, int code, object param)
        {
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<Com.Game.Module.Role.GoodsMode>.Instance)
            {
                // Only the pet goods update code refreshes the count; the book's own icon count is
                // not redrawn here.
                if (code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_PET_GOODS)
                {
                    i_BookCount = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag(i_BookYXID);
                    m_ItemContainer.labelNumber.text = i_BookCount + "/" + i_BookNeedCount;
                }
            }
        }

        /// <summary>
        /// Fills 16 slots named "1" to "16" under parent. Slots below gotSkills.Count show learned
        /// skills, can be selected and show a tooltip while pressed. Slots below gotSkillGrid are
        /// empty but selectable, and the rest are drawn locked with no handlers. For example, 3
        /// learned and gotSkillGrid 5 give slots 1-3 learned, 4-5 empty and 6-16 locked.
        /// </summary>
        public void setLearnedSkill(GameObject parent, com.game.vo.TrumpVo trumpVo)
        {
            PTrump pTrump = trumpVo.pTrump;
            m_SkillList = new List<TrumpYanXiSkillInfo>();
            for (int i = 0; i < 16; i++)
            {
                TrumpYanXiSkillInfo info = new TrumpYanXiSkillInfo();
                info.gameobject = NGUITools.FindChild(parent, (i + 1).ToString());
                // Handlers from an earlier call are cleared because the same slot objects are
                // reused.
                info.btn_btn.onClick = null;
                info.btn_btn.onPress = null;
                m_SkillList.Add(info);

                if (i < pTrump.gotSkills.Count)
                {
                    info.SetSkill(pTrump.gotSkills[i], false, false);
                    // info is declared inside the loop, so each closure selects its own slot.
                    info.btn_btn.onClick = delegate (GameObject obj)
                    {
                        foreach (TrumpYanXiSkillInfo item in m_SkillList)
                        {
                            item.isSelect = false;
                        }
                        info.isSelect = true;
                    };
                    // Pressing shows the tooltip and releasing hides it.
                    info.btn_btn.onPress = delegate (GameObject o, bool isPressed)
                    {
                        if (isPressed)
                        {
                            TrumpYanXiSkillTips.Instance.ShowLearnSkillTips(info.m_sysSkill, 0, 0);
                        }
                        else
                        {
                            TrumpYanXiSkillTips.Instance.CloseView();
                        }
                    };
                }
                else if (i < pTrump.gotSkillGrid)
                {
                    info.SetSkill(0u, false, false);
                    info.btn_btn.onClick = delegate (GameObject obj)
                    {
                        foreach (TrumpYanXiSkillInfo item in m_SkillList)
                        {
                            item.isSelect = false;
                        }
                        info.isSelect = true;
                    };
                }
                else
                {
                    // Locked slots keep null handlers, so they can never be selected.
                    info.SetSkill(0u, false, true);
                }
            }
        }

        /// <summary>
        /// Wraps one grid slot with its skill id, selection flag and highlight.
        /// </summary>
        class TrumpYanXiSkillInfo
        {
            public uint i_SkillID = 0;
            bool b_isSelect = false;
            GameObject m_Obj;

            public SysSkillBaseVo m_sysSkill;
            public UIWidgetContainer btn_btn;
            public GameObject m_Select;

            /// <summary>
            /// Setting the flag also toggles the "choose" highlight child.
            /// </summary>
            public bool isSelect
            {
                get { return b_isSelect; }
                set
                {
                    b_isSelect = value;
                    m_Select.SetActive(b_isSelect);
                }
            }

            /// <summary>
            /// Assigning the object caches its "choose" child and UIWidgetContainer, so both must
            /// exist on every slot.
            /// </summary>
            public GameObject gameobject
            {
                get { return m_Obj; }
                set
                {
                    m_Obj = value;

                    m_Select = NGUITools.FindChild(m_Obj, "choose");
                    m_Select.SetActive(false);
                    btn_btn = m_Obj.GetComponent<UIWidgetContainer>();
                    btn_btn.onClick = null;
                }
            }

            /// <summary>
            /// Stores id for the study request; id 0 draws an empty slot and leaves m_sysSkill
            /// unchanged.
            /// </summary>
            public void SetSkill(uint id, bool isgray = false, bool islook = false)
            {
                i_SkillID = id;

                if (id == 0)
                {
                    TrumpLogic.setSkillItem(null, m_Obj, isgray, islook);
                    return;
                }

                m_sysSkill = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(i_SkillID);
                TrumpLogic.setSkillItem(m_sysSkill, m_Obj, isgray, islook);
            }
        }

        /// <summary>
        /// Same tooltip behaviour as TrumpSkillTips, with its own singleton instance and panel.
        /// </summary>
        class TrumpYanXiSkillTips
        {
            static TrumpYanXiSkillTips _instance;

            GameObject skillGo;
            UILabel txtName;
            UILabel txtDesc;
            UILabel txtOpenCondition;
            Button btnDetails;
            Button btnClose;
            /// <summary>
            /// Read by the details handler at click time, so it follows the last Show call.
            /// </summary>
            uint skillId;

            public static TrumpYanXiSkillTips Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        _instance = new TrumpYanXiSkillTips();
                    }
                    return _instance;
                }
            }

            public void init(GameObject _skillGo)
            {
                skillGo = _skillGo;
                // With no panel, every Show call and CloseView return immediately.
                if (skillGo == null)
                {
                    return;
                }

                skillGo.SetActive(false);
                
                txtName = NGUITools.FindInChild<UILabel>(skillGo, "txt1");
                txtName.color = Color.white;
                txtDesc = NGUITools.FindInChild<UILabel>(skillGo, "txt3");
                txtOpenCondition = NGUITools.FindInChild<UILabel>(skillGo, "open_condition");
                if (txtOpenCondition != null)
                {
                    txtOpenCondition.text = string.Empty;
                }

                btnDetails = NGUITools.FindInChild<Button>(skillGo, "btn_details");
                btnClose = NGUITools.FindInChild<Button>(skillGo, "btn_close");

                if (btnClose != null)
                {
                    btnClose.onClick = delegate (GameObject obj)
                    {
                        skillGo.SetActive(false);
                    };
                }

                if (btnDetails != null)
                {
                    btnDetails.SetActive(true);
                    btnDetails.onClick = delegate (GameObject go)
                    {
						// Opens guide 164 for the last shown skill and closes both trump views.
						UIGuideConst.openByUIGuideID (164, skillId);
						Singleton<TrumpView>.Instance.CloseView ();
						Singleton<TrumpOperationView>.Instance.CloseView ();
					};
                }
            }

            /// <summary>
            /// Hides the details button and clears the open condition, so any variant that needs
            /// that text writes it after this call.
            /// </summary>
            public void ShowLearnSkillTips(SysSkillBaseVo skillVo, int x = 0, int y = 0)
            {
                if (skillGo == null)
                {
                    return;
                }

                skillId = (uint)skillVo.id;
                btnDetails.SetActive(false);

                txtName.text = com.game.utils.ColorUtils.GetEquipColor(skillVo.color, skillVo.name);
                txtDesc.text = skillVo.desc;
                if (txtOpenCondition != null)
                {
                    txtOpenCondition.text = string.Empty;
                }
                skillGo.SetActive(true);
            }

            public void ShowNormalSkillTips(com.game.vo.TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
            {
                if (skillGo == null)
                {
                    return;
                }

                skillId = skillVo.id;
                ShowLearnSkillTips(skillVo.skillInfo, x, y);

                // Written after ShowLearnSkillTips has cleared the label, and only for locked
                // skills.
                if (!skillVo.isOpen && txtOpenCondition != null)
                {
                    txtOpenCondition.text = TrumpLogic.GetNormalSkillOpenCondition(index);
                }
            }

            public void ShowTalentSkillTips(com.game.vo.TrumpVo trumpVo, int x = 0, int y = 0)
            {
                if (skillGo == null)
                {
                    return;
                }

                skillId = trumpVo.talentSkill;
                skillGo.SetActive(true);
                // The talent variant keeps the details button visible.
                btnDetails.SetActive(true);
                SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(trumpVo.talentSkill);
                txtName.text = com.game.utils.ColorUtils.GetEquipColor(skillBaseVo.color, skillBaseVo.name);

                string key = LanguageManager.GetWord("TrumpSkillView_1000");
                txtDesc.text = skillBaseVo.desc;
                if (txtOpenCondition != null)
                {
                    txtOpenCondition.text = string.Empty;
                }
                skillGo.SetActive(true);
            }

            public void ShowTransSkillTip(com.game.vo.TrumpNormalSkillVo skillVo, int index, int x = 0, int y = 0)
            {
                if (skillGo == null)
                {
                    return;
                }

                skillId = skillVo.id;
                ShowLearnSkillTips(skillVo.skillInfo, x, y);
            }

            public void CloseView()
            {
                if (skillGo == null)
                {
                    return;
                }

                skillGo.SetActive(false);
            }

            /// <summary>
            /// Drops the panel so later calls do nothing until init runs again.
            /// </summary>
            public void clear()
            {
                skillGo = null;
            }
        }
    }
}
