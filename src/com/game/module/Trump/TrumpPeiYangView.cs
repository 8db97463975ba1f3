/*
 * Drives the trump training panel. OpenView loads the chosen trump, or builds a vo through
 * TrumpLogic.CreateTrumpVo when TrumpOperationView has none for that id. It then snapshots the
 * five train attributes and calls UpdateTrumpInfo to redraw the head, the attribute bars, the cost
 * labels and the buttons. Training requests go out through TrumpControl, either from a click or
 * from Update while auto-train runs. isSendTrain holds back further auto requests until TrumpMode
 * raises code 17, which clears it and redraws. m_OldTrainAttr keeps the values from the previous
 * redraw so each redraw can show the gain per attribute.
 */
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.Public.Confirm;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using UnityEngine;
using com.game.Public.Rules;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Singleton view on no layer; its panelID is also the key passed to RulesView when the rule
    /// widget is clicked.
    /// </summary>
    internal class TrumpPeiYangView : BaseView<TrumpPeiYangView>
    {
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 287;
            }
        }
        private int i_level = 0;
        public TrumpVo m_currentTrumpVo = null;
        /// <summary>
        /// Id passed to the last OpenView call; used to look up the trump vo.
        /// </summary>
        private uint m_CurPetId = 0;
        /// <summary>
        /// Config row for trainLvl + 1, or for trainLvl itself when no next row exists. Its lvl
        /// gives the displayed level, its per-attribute values cap the bars, and its cost and
        /// upgrade pairs set the price.
        /// </summary>
        private SysTrumpTrainVo m_CurTrainVo = null;
        /// <summary>
        /// True when no row exists for trainLvl + 1; it hides the upgrade button and makes
        /// OnClickTrain refuse with a message.
        /// </summary>
        private bool is_MaxLevel = false;
        private bool isMoHua = false;

        private GameObject m_PetHeadInfoObj;

        private UILabel lab_attribute;
        private UILabel lab_TrainLvl;

        private GameObject m_TrupmTips;

        private UILabel lab_TipsCurLvl;
        private UILabel lab_TipsCurAttr;
        private UILabel lab_TipsNextAttr;

        private UILabel lab_money;
        private Button btn_train;

        private GameObject m_trainViewObj;
        private UILabel lab_ViewTrainLvl;
        private UILabel lab_ViewMoney;
        private Button btn_autobuy;

        /// <summary>
        /// Toggled by btn_autobuy and sent with every request; when set, clicks skip the bag check
        /// and go through a confirmation dialog instead.
        /// </summary>
        private bool is_autobuy = false;

        private Button btn_autoTrain;
        private Button btn_autoTrainStop;
        private Button btn_Train;
        private Button btn_update;

        private UISprite spr_TrainGood;
        private UISprite spr_ViewTrainGood;
        private UILabel lab_TrainGood;
        private UILabel lab_ViewTrainGood;

        /// <summary>
        /// Attribute values seen at the last redraw, indexed 0 to 4 like the bars; the difference
        /// from the current value gives the "+n" shown in the train window.
        /// </summary>
        public List<ulong> m_OldTrainAttr = null;

        /// <summary>
        /// Bars on the right pane; they show value and cap but are never given a gain.
        /// </summary>
        private TrainAttrObj[] m_TrainAttrObject;
        /// <summary>
        /// Bars inside the trainView window; these also show the gain since the last redraw.
        /// </summary>
        private TrainAttrObj[] m_TrainViewAttrObject;

        //非常独立的一块区域，自己的数据自己独立
        private class TrainAttrObj
        {
            public UILabel lab_name;
            public UILabel lab_value;
            public UILabel lab_add;
            public UISlider sli_slider;
            private GameObject _gameobject;
            public TrainAttrObj() { }
            public GameObject gameobject
            {
                get { return _gameobject; }
                // Binding a GameObject looks up the slider and labels beneath it. lab_add is
                // optional and null-checked, and it is cleared so a new bar starts with no gain
                // text; the other widgets are used without checks.
                set
                {
                    _gameobject = value;
                    sli_slider = NGUITools.FindInChild<UISlider>(_gameobject, null);
                    lab_name = NGUITools.FindInChild<UILabel>(_gameobject, "lab_name");
                    lab_value = NGUITools.FindInChild<UILabel>(_gameobject, "lab_value");
                    lab_add = NGUITools.FindInChild<UILabel>(_gameobject, "lab_add");
                    if (lab_add != null) lab_add.text = string.Empty;
                }
            }
            public void SetValue(ulong v, ulong VMax)
            {
                lab_value.text = string.Format("{0}/{1}",v, VMax);
                // Shows "value/cap" and fills the slider proportionally, e.g. v = 30 and VMax =
                // 120 give "30/120" and 0.25; the clamp keeps the slider at 1 if the value exceeds
                // the cap.
                sli_slider.value = Mathf.Clamp01((float)v / VMax);
            }
            /// <summary>
            /// Passing 0 still prints "+0"; the text is only skipped when the bar has no add label.
            /// </summary>
            public void SetAdd(ulong v)
            {
                if (lab_add != null)
                    lab_add.text = "+" + v;
            }
        }

        /// <summary>
        /// Cached item config for the current cost item; GetTrainGoodsVo reloads it whenever the
        /// required item id changes.
        /// </summary>
        private SysItemVo m_TrainGoodsVo = null; 
        

        /// <summary>
        /// True when every attribute has reached the cap of m_CurTrainVo. It switches the price
        /// from the cost pair to the upgrade pair and swaps the train buttons for the upgrade
        /// button.
        /// </summary>
        private bool is_UpdateLevel = false;

        /// <summary>
        /// Auto-training loop flag polled by Update.
        /// </summary>
        private bool isAutoTrain = false;
        /// <summary>
        /// Set while a train request or auto-buy confirmation is pending, so Update does not send
        /// another until DataUpdated code 17 or a stop clears it.
        /// </summary>
        private bool isSendTrain = false;
        /// <summary>
        /// Time of the last auto attempt; Update waits more than 0.01 s between attempts.
        /// </summary>
        private float f_AutoTime = 0f;

        private bool IsOtherPet { get { return Singleton<TrumpOperationView>.Instance.IsOtherPet; } }

        private bool curPetIsOwn = true;

        /// <summary>
        /// Runs once to bind widgets. The tips and train windows start hidden. Both bar sets name
        /// slot i through GetTrumpTrainAttrConst(i), so index i means the same attribute in the
        /// bars, in m_OldTrainAttr and in trainAttr.
        /// </summary>
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("left/rule").onClick = (go)=>{
                RulesView.instance.ShowWindow(panelID, null);
            };
            m_PetHeadInfoObj = NGUITools.FindChild(gameObject, "left/topleft");

            lab_attribute = FindInChild<UILabel>("left/att/attscroll/lab_attribute");
            lab_TrainLvl = FindInChild<UILabel>("right/title/lab_lvl");
            m_TrupmTips = FindChild("trainTips");
            m_TrupmTips.SetActive(false);
            NGUITools.FindInChild<Button>(m_TrupmTips, "btn_close").onClick = (go) =>
            {
                m_TrupmTips.SetActive(false);
            };
            FindInChild<Button>("right/btn_trainTips").onClick = (go) =>
            {
                m_TrupmTips.SetActive(true);
            };
            lab_TipsCurLvl = NGUITools.FindInChild<UILabel>(m_TrupmTips, "lab_curlv");
            lab_TipsCurAttr = NGUITools.FindInChild<UILabel>(m_TrupmTips, "lab_curattr");
            lab_TipsNextAttr = NGUITools.FindInChild<UILabel>(m_TrupmTips, "lab_curnext");

            spr_TrainGood = FindInChild<UISprite>("right/money/icon");
            lab_TrainGood = FindInChild<UILabel>("right/money/lab_name");
            lab_money = FindInChild<UILabel>("right/money/lab_money");

            m_trainViewObj = FindChild("trainView");
            m_trainViewObj.SetActive(false);
            FindInChild<Button>("right/btn_train").onClick = (go) =>
            {
                m_trainViewObj.SetActive(true);
            };
            NGUITools.FindInChild<Button>(m_trainViewObj, "btn_close").onClick = (go) =>
            {
                // Closing the train window stops auto-training, so Update does not keep sending
                // requests while the window is hidden.
                AutoTrainStop();
                m_trainViewObj.SetActive(false);
            };
            lab_ViewTrainLvl = NGUITools.FindInChild<UILabel>(m_trainViewObj, "body/title/lab_lvl");

            m_TrainViewAttrObject = new TrainAttrObj[5];
            for (int i = 0; i < m_TrainViewAttrObject.Length; i++)
            {
                m_TrainViewAttrObject[i] = new TrainAttrObj();
                m_TrainViewAttrObject[i].gameobject = NGUITools.FindChild(m_trainViewObj, "body/sli_attr" + i);
                m_TrainViewAttrObject[i].lab_name.text = VoUtils.GetRoleAttr(GetTrumpTrainAttrConst(i));
            }
            spr_ViewTrainGood = NGUITools.FindInChild<UISprite>(m_trainViewObj, "body/money/icon");
            lab_ViewTrainGood = NGUITools.FindInChild<UILabel>(m_trainViewObj, "body/money/lab_name");
            lab_ViewMoney = NGUITools.FindInChild<UILabel>(m_trainViewObj, "body/money/lab_money");

            btn_Train = NGUITools.FindInChild<Button>(m_trainViewObj, "body/btn_trans");
            btn_Train.onClick = OnClickTrain;
            btn_autoTrain = NGUITools.FindInChild<Button>(m_trainViewObj, "body/btn_transauto");
            btn_autoTrain.onClick = OnClickAutoTrain;
            btn_autoTrainStop = NGUITools.FindInChild<Button>(m_trainViewObj, "body/btn_transautostop");
            btn_autoTrainStop.onClick = OnClickAutoTrainStop;
            btn_update = NGUITools.FindInChild<Button>(m_trainViewObj, "body/btn_update");
            btn_update.onClick = OnClickUpdateLevel;

            btn_autobuy = NGUITools.FindInChild<Button>(m_trainViewObj, "body/btn_autobuy");

            // The "true" child is the checkmark mirroring is_autobuy; the flag is not reset in
            // OpenView, so the choice carries over between openings of this instance.
            NGUITools.FindChild(btn_autobuy.gameObject, "true").SetActive(is_autobuy);
            btn_autobuy.onClick = (GameObject go) =>
            {
                is_autobuy = !is_autobuy;
                NGUITools.FindChild(go, "true").SetActive(is_autobuy);
            };

            m_TrainAttrObject = new TrainAttrObj[5];
            for (int i = 0; i < m_TrainAttrObject.Length; i++)
            {
                m_TrainAttrObject[i] = new TrainAttrObj();
                m_TrainAttrObject[i].gameobject = FindChild("right/sli_attr" + i);
                m_TrainAttrObject[i].lab_name.text = VoUtils.GetRoleAttr(GetTrumpTrainAttrConst(i));
            }
        }

        public void OpenView(uint trumpId)
        {
            OpenView();

            // Resetting to -1 makes the first UpdateTrumpInfo always rebuild the tips, whatever
            // the train level.
            preTrainLevel = -1;

            m_CurPetId = trumpId;

            m_currentTrumpVo = Singleton<TrumpOperationView>.Instance.getTrumpVo(m_CurPetId);
            if (m_currentTrumpVo == null)
            {
                // curPetIsOwn records whether the id came from TrumpOperationView's owned list;
                // otherwise a vo is created so the panel can still render.
                curPetIsOwn = false;
                m_currentTrumpVo = TrumpLogic.CreateTrumpVo(m_CurPetId, 1, 0, 0);
            }
            else
            {
                curPetIsOwn = true;
            }
            // The snapshot is taken before UpdateTrumpInfo, so the first redraw finds old equal to
            // current and shows "+0" rather than the whole value as a gain.
            if (m_OldTrainAttr == null) m_OldTrainAttr = new List<ulong>();
            m_OldTrainAttr.Clear();
            for (int i = 0; i < 5; i++)
            {
                m_OldTrainAttr.Add(GetCurrentTrumpAttr(i));
            }
            // Stops any running loop so the newly opened trump does not inherit auto-training.
            AutoTrainStop();
            UpdateTrumpInfo();
        }
        /// <summary>
        /// 添加更新事件
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated += DataUpdated;
        }
        /// <summary>
        /// 取消更新事件
        /// </summary>
        public override void CancelUpdateHandler()
        {
            TrumpMode.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        /// <param name="sender"> 传递的数据 </param>
        /// <param name="code"> 传递的事件码 </param>
        public override void DataUpdated(object sender, int code)
        {
            // Only TrumpMode events count. Code 17 clears the pending flag and redraws, which lets
            // Update send the next auto request. Code 16 stops auto-training.
            if (sender == TrumpMode.Instance)
            {
                if (code == 17)
                {
                    isSendTrain = false;
                    UpdateTrumpInfo();
                }
                else if (code == 16)
                {
                    AutoTrainStop();
                }
            }
        }
        

        public void UpdateTrumpInfo()
        {
            if (m_currentTrumpVo == null)
                return;
            // Example: trainLvl 3 looks up row 4. If row 4 does not exist, row 3 is used and
            // is_MaxLevel is set. This must run before UpdateTrumpAttribute, which reads
            // m_CurTrainVo.
            m_CurTrainVo = BaseDataMgr.instance.GetDataById<SysTrumpTrainVo>((uint)(m_currentTrumpVo.pTrump.trainLvl + 1));
            is_MaxLevel = false;
            if (m_CurTrainVo == null)
            {
                is_MaxLevel = true;
                m_CurTrainVo = BaseDataMgr.instance.GetDataById<SysTrumpTrainVo>(m_currentTrumpVo.pTrump.trainLvl);
            }
            UpdateTrumpHeadInfo(m_PetHeadInfoObj, m_currentTrumpVo);
            UpdateTrumpAttribute(m_currentTrumpVo);

            // Tips depend only on train level, so they are rebuilt only when the level differs
            // from the one they were last built for.
            if (preTrainLevel != m_currentTrumpVo.pTrump.trainLvl)
            {
                UpdateTips();
            }
        }

        /// <summary>
        /// Fills the icon, quality border, coloured name, evolution label (only if present) and
        /// fight value under the given parent.
        /// </summary>
        public void UpdateTrumpHeadInfo(GameObject parent, TrumpVo trumpVo)
        {
            var pTrump = trumpVo.pTrump;
            var sysTrump = trumpVo.SysTrump;
            var head = NGUITools.FindChild(parent, "head");
            Singleton<ItemManager>.Instance.InitItem(head, trumpVo.trumpId, ItemType.Trump, null);
            NGUITools.FindInChild<UISprite>(head, ItemContainer.IC_COLOR_BORDER).spriteName = TrumpLogic.GetTrumpColorBorder(pTrump.quality);
            UILabel name = NGUITools.FindInChild<UILabel>(parent, "name");
            name.text = TrumpLogic.GetPetName(pTrump.quality, trumpVo.Name, true);
            UILabel jinhua = NGUITools.FindInChild<UILabel>(parent, "jinhua");//进化    
            if (jinhua != null)
            {
                jinhua.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2700"), i_level.ToString());
            }
            UILabel fightvalue = NGUITools.FindInChild<UILabel>(parent, "fightvalue");
            fightvalue.text = setTextColor(LanguageManager.GetWord("TrumpInfoView_2500"), StringUtils.formatFight(trumpVo.fight));
        }
        /// <summary>
        /// Rebuilds the left attribute text, the level labels and both bar sets. It recomputes
        /// is_UpdateLevel, then the cost item and count, and refreshes the buttons last because
        /// their visibility depends on that flag.
        /// </summary>
        public void UpdateTrumpAttribute( TrumpVo trumpVo)
        {
            //左侧属性
            //左侧培养属性
            lab_attribute.text = string.Empty;
            Dictionary<PropertyConst, long> trainAttProperty = TrumpLogic.getTrumpTrainPropertyDic(trumpVo);
            for (int i = 0; i < trainAttProperty.Count; i++)
            {
                lab_attribute.text += string.Format("[8f602f]{0}[-]", VoUtils.GetRoleAttr(GetTrumpTrainAttrConst(i)));
                lab_attribute.text += string.Format("[4e321e]{0}[-]", " : " + trainAttProperty[(PropertyConst)GetTrumpTrainAttrConst(i)] + " \n");
            }
            // m_CurTrainVo is normally the next level's row, so its lvl minus one is the current
            // level: trainLvl 3 gives row 4 and "Lv3".
            lab_TrainLvl.text = string.Format("Lv{0}", m_CurTrainVo.lvl - 1);
            lab_ViewTrainLvl.text = string.Format("Lv{0}", m_CurTrainVo.lvl - 1);
            for (int i = 0; i < m_TrainAttrObject.Length; i++)
            {
                m_TrainAttrObject[i].SetValue(GetCurrentTrumpAttr(i), GetTrumpTrainVoAttr(i));
            }

            for (int i = 0; i < m_TrainViewAttrObject.Length; i++)
            {
                m_TrainViewAttrObject[i].SetValue(GetCurrentTrumpAttr(i), GetTrumpTrainVoAttr(i));
                // Comparing before subtracting avoids ulong wraparound. E.g. old 40 and new 55
                // show "+15"; no change or a drop shows "+0". The old value is then overwritten,
                // so each gain covers one redraw only.
                if (GetCurrentTrumpAttr(i) > m_OldTrainAttr[i])
                {
                    m_TrainViewAttrObject[i].SetAdd(GetCurrentTrumpAttr(i) - m_OldTrainAttr[i]);
                }
                else
                {
                    m_TrainViewAttrObject[i].SetAdd(0);
                }
                m_OldTrainAttr[i] = GetCurrentTrumpAttr(i);
            }

            // Set only when all five attributes exactly equal their caps; a single attribute below
            // its cap keeps normal training.
            is_UpdateLevel = true;
            for (int i = 0; i < m_TrainViewAttrObject.Length; i++)
            {
                if (GetCurrentTrumpAttr(i) != GetTrumpTrainVoAttr(i))
                {
                    is_UpdateLevel = false;
                    break;
                }
            }
            // Must come after is_UpdateLevel is computed, because GetTrainGoods and
            // GetTrainGoodsNum choose between the upgrade and cost pairs with it.
            uint needid = GetTrainGoods();
            uint needvalue = GetTrainGoodsNum();
            spr_TrainGood.SetItemIcon(GetTrainGoodsVo().icon);
            spr_ViewTrainGood.SetItemIcon(GetTrainGoodsVo().icon);
            lab_TrainGood.text = lab_ViewTrainGood.text = GetTrainGoodsVo().name;

            int curValue = (int)GoodsMode.Instance.getGoodsCountInBag(needid);
            // The owned count is green when it covers the need and red otherwise; the same text
            // goes to both panes.
            if (curValue >= needvalue)
            {
                lab_money.text = lab_ViewMoney.text = string.Format("{0}/{1}", string.Format("[00d124]{0}[-]", curValue), needvalue);
            }
            else
            {
                lab_money.text = lab_ViewMoney.text = string.Format("{0}/{1}", string.Format("[ff0000]{0}[-]", curValue), needvalue);
            }

            UpdateAutoBtn();
        }

        int preTrainLevel = -1;
        /// <summary>
        /// Records the level the tips were built for. It lists the current level's bonuses as
        /// percentages, and the next row's upgrade_attr pair as attribute id and value. The next
        /// line is left empty at the top level or when the pair is incomplete.
        /// </summary>
        public void UpdateTips()
        {
            preTrainLevel = m_currentTrumpVo.pTrump.trainLvl;
            Dictionary<PropertyConst, long> attributeDic = new Dictionary<PropertyConst, long>();

            TrumpLogic.getTrumpTrainAttributeDic(m_currentTrumpVo.pTrump.trainLvl, ref attributeDic);

            SysTrumpTrainVo nextVo = BaseDataMgr.instance.GetDataById<SysTrumpTrainVo>((uint)(m_currentTrumpVo.pTrump.trainLvl + 1));

            lab_TipsCurLvl.text = string.Format("当前等级：LV{0}", m_currentTrumpVo.pTrump.trainLvl);

            lab_TipsCurAttr.text = GetTrainAttr(attributeDic);
            if (nextVo != null && nextVo.upgrade_attr.Length >= 2)
                lab_TipsNextAttr.text = string.Format("{0}:{1}", VoUtils.GetRoleAttr((int)nextVo.upgrade_attr[0]), VoUtils.GetAttrPercent(nextVo.upgrade_attr[1]));
            else
                lab_TipsNextAttr.text = string.Empty;
        }

        /// <summary>
        /// One "name:percent" line per entry; every value is formatted as a percentage, whatever
        /// the attribute.
        /// </summary>
        public string GetTrainAttr(Dictionary<PropertyConst, long> percent)
        {
            string ret = string.Empty;
            foreach (KeyValuePair<PropertyConst, long> kv in percent)
            {
                ret += string.Format("{0}:{1}", VoUtils.GetRoleAttr((int)kv.Key), VoUtils.GetAttrPercent((ulong)kv.Value));
                ret += "\n";
            }
            return ret;
        }
        /// <summary>
        /// 设置培养属性
        /// </summary>
        /// <param name="vo"></param>
        /// <returns></returns>
        public string GetTrainVoAttr(SysTrumpTrainVo vo)
        {
            // Produces five "name:value" lines for the given row, with percent attributes
            // formatted as such; a null row yields an empty string.
            string ret = string.Empty;
            if (vo != null)
            {
                for (int i = 0; i < 5; i++)
                {
                    ret += GetTrainAttr2(GetTrumpTrainAttrConst(i), GetTrumpTrainVoAttr(i, vo));
                    ret += "\n";
                }
            }
            return ret;
        }

        /// <summary>
        /// cost and upgrade are pairs of [item id, count]. E.g. upgrade {A, 5} means 5 of item A
        /// are needed once all caps are reached, and cost applies otherwise.
        /// </summary>
        public uint GetTrainGoods()
        {
            return is_UpdateLevel ? m_CurTrainVo.upgrade[0] : m_CurTrainVo.cost[0];
        }

        public uint GetTrainGoodsNum()
        {
            return is_UpdateLevel ? m_CurTrainVo.upgrade[1] : m_CurTrainVo.cost[1];
        }

        public SysItemVo GetTrainGoodsVo()
        {
            // Reloads only on a miss or when the required item id has changed, so repeated redraws
            // reuse the same vo.
            if (m_TrainGoodsVo == null || m_TrainGoodsVo.id != GetTrainGoods())
                m_TrainGoodsVo = BaseDataMgr.instance.getGoodsVo(GetTrainGoods());
            return m_TrainGoodsVo;
        }

        /// <summary>
        /// 处理培养加成属性数值显示
        /// </summary>
        /// <param name="p"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public string GetTrainAttr(int p, uint n)
        {
            // Percent attributes go through GetAttrPercent; all others print the raw integer.
            if (VoUtils.isPercentAttr((PropertyConst)p))
            {
                return VoUtils.GetAttrPercent(n);
            }
            else
            {
                return n.ToString();
            }
        }
        public string GetTrainAttr2(int p, uint n)
        {
            return string.Format("{0}:{1}", VoUtils.GetRoleAttr(p), GetTrainAttr(p, n));
        }

        /// <summary>
        /// Cap of attribute slot n in the given row; with no row it uses m_CurTrainVo.
        /// </summary>
        public uint GetTrumpTrainVoAttr(int n, SysTrumpTrainVo vo = null)
        {
            if (vo == null) vo = m_CurTrainVo;
            return TrumpMode.GetTrumpTrainVoAttr(n, vo);
        }
        /// <summary>
        /// Slot n (0 to 4) of the trump's current train attributes, in the same order as
        /// GetTrumpTrainAttrConst.
        /// </summary>
        public ulong GetCurrentTrumpAttr(int n)
        {
            return m_currentTrumpVo.pTrump.trainAttr[n];
        }

        public string setTextColor(string title, string value)
        {
            return ColorUtils.SetTextColor(title, value);
        }

        /// <summary>
        /// Each frame while auto-training, with no request pending and more than 0.01 s since the
        /// last attempt, it sends a request if the bag holds enough. Otherwise it asks to auto-buy,
        /// or stops and opens the guide to obtain the item.
        /// </summary>
        public override void Update()
        {
            //发送培养请求
            if (isAutoTrain && !isSendTrain && Time.time - f_AutoTime > 0.01f)
            {//判断材料数量是否足够，是,发送请求；否，材料不够
                f_AutoTime = Time.time;
                if (GoodsMode.Instance.getGoodsCountInBag(GetTrainGoods()) >= GetTrainGoodsNum())
                {
                    isSendTrain = true;
                    // The auto path passes true as the second argument where a manual click passes
                    // false; isSendTrain stays set until code 17 arrives.
                    TrumpControl.Instance.send38_54(m_currentTrumpVo.pTrump.id, true, is_autobuy);
                }
                else
                {
                    if (is_autobuy)//自动购买
                    {
                        // isSendTrain is set before the dialog opens, so later frames do not stack
                        // more dialogs. Confirming sends the request; cancelling stops
                        // auto-training.
                        isSendTrain = true;
                        SysItemVo goodvo = BaseDataMgr.instance.getGoodsVo(GetTrainGoods());
                        ConfirmMgr.Instance.ShowCommonAlert2(string.Format("自动购买每个{0}需消耗{1}绑钻\n[79FF00]（绑定钻石不足消耗钻石）[-]", goodvo.name, goodvo.goods_price), "TRUMP_TRAIN" + goodvo.id, () =>
                        {
                            TrumpControl.Instance.send38_54(m_currentTrumpVo.pTrump.id, true, is_autobuy);
                        }, string.Empty, () => { AutoTrainStop(); }, string.Empty, null);
                    }
                    else
                    {
                        // Without auto-buy the loop ends as soon as items run short, and the
                        // buttons switch back to the idle state.
                        isAutoTrain = false;
                        GoodsGuideToGetView.Instance.OpenTheView(GetTrainGoods());
                        UpdateAutoBtn();
                    }
                }

            }
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="go"></param>
        private void OnClickUpdateLevel(GameObject go)
        {
            // Checks the upgrade pair directly. E.g. needing 5 while holding 3 with auto-buy off
            // opens the guide. The waiting view is opened before each send.
            int curValue = (int)GoodsMode.Instance.getGoodsCountInBag(m_CurTrainVo.upgrade[0]);
            if (curValue >= m_CurTrainVo.upgrade[1] || is_autobuy)//自动购买
            {
                if (is_autobuy)
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format("自动购买会消耗额外的绑钻\n[79FF00]（绑定钻石不足消耗钻石）[-]"), "TRUMP_TRAIN", () =>
                    {
                        WaitingView.Instance.OpenView();
                        TrumpControl.Instance.send38_55(m_currentTrumpVo.pTrump.id, is_autobuy);
                    }, string.Empty, null, string.Empty, null);

                else
                {
                    WaitingView.Instance.OpenView();
                    TrumpControl.Instance.send38_55(m_currentTrumpVo.pTrump.id, is_autobuy);
                }
            }
            else
            {
                GoodsGuideToGetView.Instance.OpenTheView(GetTrainGoods());
            }
        }

        /// <summary>
        /// 停止自动培养
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAutoTrainStop(GameObject go)
        {
            // Stopping by button clears the pending flag too, so a later start is not blocked.
            isAutoTrain = false;
            isSendTrain = false;
            UpdateAutoBtn();
        }

        /// <summary>
        /// Only arms the loop; Update performs the item checks and sends the requests.
        /// </summary>
        private void OnClickAutoTrain(GameObject go)
        {
            if (is_autobuy)
            {
                isAutoTrain = true;
                isSendTrain = false;
                UpdateAutoBtn();
            }
            else
            {
                isAutoTrain = true;
                isSendTrain = false;
                UpdateAutoBtn();
            }



        }

        /// <summary>
        /// 更新自动培养相关显示
        /// </summary>
        private void UpdateAutoBtn()
        {
            // At the caps only the upgrade button shows, and none shows at max level. Otherwise
            // Train and Auto show while idle, and Stop shows while auto-training.
            btn_autoTrainStop.gameObject.SetActive(isAutoTrain && !is_UpdateLevel);
            btn_autoTrain.gameObject.SetActive(!isAutoTrain && !is_UpdateLevel);
            btn_Train.gameObject.SetActive(!isAutoTrain && !is_UpdateLevel);
            btn_update.gameObject.SetActive(is_UpdateLevel && !is_MaxLevel);
        }

        /// <summary>
        /// 停止自动培养
        /// </summary>
        private void AutoTrainStop()
        {
            // Clearing isSendTrain as well ensures a restarted loop is not stuck waiting for a
            // reply.
            isAutoTrain = isSendTrain = false;
            UpdateAutoBtn();
        }

        private void OnClickTrain(GameObject go)
        {
            // At max level no request is sent. Otherwise it behaves like one auto step, except
            // that a shortage without auto-buy opens the guide.
            if (is_MaxLevel)
            {
                MessageManager.Show("已满级");
                return;
            }
            int curValue = (int)GoodsMode.Instance.getGoodsCountInBag(GetTrainGoods());
            if (curValue >= GetTrainGoodsNum() || is_autobuy)
            {
                if (is_autobuy)
                {
                    SysItemVo goodvo = BaseDataMgr.instance.getGoodsVo(GetTrainGoods());
                    ConfirmMgr.Instance.ShowCommonAlert2(string.Format("自动购买每个{0}需消耗{1}绑钻\n[79FF00]（绑定钻石不足消耗钻石）[-]", goodvo.name, goodvo.goods_price), "TRUMP_TRAIN" + goodvo.id, () =>
                    {
                        WaitingView.Instance.OpenView();
                        TrumpControl.Instance.send38_54(m_currentTrumpVo.pTrump.id, false, is_autobuy);
                    }, string.Empty, null, string.Empty, null);
                }
                else
                {
                    WaitingView.Instance.OpenView();
                    TrumpControl.Instance.send38_54(m_currentTrumpVo.pTrump.id, false, is_autobuy);
                }
            }
            else
            {
                GoodsGuideToGetView.Instance.OpenTheView(GetTrainGoods());
            }
        }

        /// <summary>
        /// Drops the vo after base cleanup; UpdateTrumpInfo returns early while it is null.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            m_currentTrumpVo = null;           
        }

        /// <summary>
        /// Maps a slot index to its property constant; the same mapping names the bars and indexes
        /// the property dictionary.
        /// </summary>
        public int GetTrumpTrainAttrConst(int i)
        {
            return (int)TrumpMode.GetTrumpTrainAttrConst(i);
        }

    }
}
