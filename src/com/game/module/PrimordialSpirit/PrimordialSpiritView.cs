/*
 * Shows the player's spirit cultivation panel: the current stage, progress out of 64 levels, the
 * seven sub-level attribute bonuses, the cumulative attribute totals and what the next upgrade
 * needs. Data comes from PrimordialSpiritModel and the SysSpiritVo table. When the model has no
 * spirit id yet, opening the view requests info and points through PrimordialSpiritControl and
 * hides the panel until the model reports back through dataUpdated. updateSpiritData drives each
 * refresh: it calls highlightProperties to fill the seven points, then calculateTotalProperties,
 * which reads what highlightProperties left in additionProperties to show floating "+value"
 * labels. The _effectLock flag keeps effects and floating labels off for the first refresh after
 * opening.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.PrimordialSpirit
{

    public class PrimordialSpiritView : BaseView<PrimordialSpiritView>
    {
        private UILabel lblSpiritPointValue;
        public Button btnUpgrade;
        private UILabel lblRequiredContent;
        private UILabel lblCurLevelContent;
        public Button btnOpenWanXianTai;
        public override bool isDestroy { get { return false; } }
        public override int panelID
        {
            get
            {
                return 6;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        /// <summary>
        /// Seven point objects: index i holds child points/(i+1), and highlightProperties shows
        /// table entry startId + i + 1 on pointObjs[i].
        /// </summary>
        GameObject[] pointObjs;
        UISlider slider;

        UILabel lblPropTotalHp;
        UILabel lblPropTotalAttMin;
        UILabel lblPropTotalAttMax;
        UILabel lblPropTotalHurt;
        UILabel lblPropTotalDefM;
        UILabel lblPropTotalDefP;

        private int _lastLevel;

        /// <summary>
        /// True only when the next upgrade uses the att_name 7 branch and its first required item
        /// is 120000. updateSpiritData sets it, and the upgrade button checks it before sending a
        /// request.
        /// </summary>
        private bool isJinJie;

        /// <summary>
        /// 此次修的属性
        /// </summary>
        private Dictionary<PropertyConst, int> additionProperties = new Dictionary<PropertyConst, int>();

        /// <summary>
        /// 属性加光特效锁,第一次的时候不要修炼属性加光特效
        /// </summary>
        private bool _effectLock = true;

        public override void DestroyTest()
        {
            base.DestroyTest();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void Init()
        {
            this.lblSpiritPointValue = base.FindInChild<UILabel>("lingshi/spirit_point_value");
            this.btnUpgrade = base.FindInChild<Button>("btn_upgrade");
            this.btnUpgrade.onClick = delegate(GameObject go)
            {
                // When isJinJie is set and the bag holds none of item 120000, the click shows a
                // hint instead of sending a request. The hint names the climb tower entry that
                // GetNextHaveJJD returns, or shows a fallback message when that is null.
                if (isJinJie && Singleton<GoodsMode>.Instance.getGoodsCountInBag(120000) == 0)
                {
                    SysThroughVo nextThroughVo = Singleton<ClimbTowerMode>.Instance.GetNextHaveJJD();
                    if (nextThroughVo != null)
                    {
                        string content = LanguageManager.GetWord("PrimordialSpiritView_300") + string.Format("[ff7000]{0}[-]",(LanguageManager.GetWord("PrimordialSpiritView_400") + Singleton<ClimbTowerMode>.Instance.GetFullName(nextThroughVo))) + LanguageManager.GetWord("PrimordialSpiritView_500") + string.Format("[ff7000]{0}[-]", LanguageManager.GetWord("PrimordialSpiritView_600"));
                        MessageManager.Show(content);
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("PrimordialSpiritView_1100"));
                    }
                    return;
                }
                // The panel does not change here; it redraws only when the model raises
                // dataUpdated. Meanwhile the waiting view is scheduled against the button.
                Singleton<PrimordialSpiritControl>.Instance.requestUpgrade();
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(this.btnUpgrade);
            };
            this.lblRequiredContent = base.FindInChild<UILabel>("required_content");
            this.lblCurLevelContent = base.FindInChild<UILabel>("sublevel_content");

            this.lblPropTotalHp = FindInChild<UILabel>("mianban2/total_properties/prop_total_1");
            this.lblPropTotalAttMin = FindInChild<UILabel>("mianban2/total_properties/prop_total_2");
            this.lblPropTotalAttMax = FindInChild<UILabel>("mianban2/total_properties/prop_total_3");
            this.lblPropTotalHurt = FindInChild<UILabel>("mianban2/total_properties/prop_total_4");
            this.lblPropTotalDefM = FindInChild<UILabel>("mianban2/total_properties/prop_total_5");
            this.lblPropTotalDefP = FindInChild<UILabel>("mianban2/total_properties/prop_total_6");

            this.btnOpenWanXianTai = this.FindInChild<Button>("lingshi/btn_fuwen");
            btnOpenWanXianTai.onClick = delegate(GameObject go)
            {
                Singleton<ClimbTowerView>.Instance.OpenView(false);
            };

            slider = this.FindInChild<UISlider>("slider");

            // The count of 7 matches the seven points that updateSpiritData resets and highlights,
            // looked up as children points/1 to points/7.
            pointObjs = new GameObject[7];
            for (int i = 0; i < pointObjs.Length; i++)
            {
                pointObjs[i] = base.FindChild("points/" + (i + 1));
            }
        }

        /// <summary>
        /// Runs on every open. Re-arming _effectLock makes the first refresh after opening silent,
        /// so no effect or floating label plays for data that did not just change.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<PrimordialSpiritModel>.Instance.ShowTips = false;
            _effectLock = true;
            // A spirit id of 0 means the model has not been filled yet. Both requests go out, the
            // panel is hidden, and the waiting view stays open until UpdateHandler receives
            // UPDATE_SPIRIT_POINT.
            if (Singleton<PrimordialSpiritModel>.Instance.currentSpiritId == 0)
            {
                Singleton<PrimordialSpiritControl>.Instance.requestSpiritInfo();
                Singleton<PrimordialSpiritControl>.Instance.requestSpiritPoint();
                this.gameObject.SetActive(false);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            }
            else
            {
                // With data already in the model, the panel is filled at once and no request is
                // sent.
                updateSpiritData();
                lblSpiritPointValue.text = Singleton<PrimordialSpiritModel>.Instance.spiritPoint + "";
            }
        }

        protected override void HandleBeforeCloseView()
        {
        }

        /// <summary>
        /// Paired with CancelUpdateHandler, so after cancelling the model holds no handler pointing
        /// at this view.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<PrimordialSpiritModel>.Instance.dataUpdated += UpdateHandler;   
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PrimordialSpiritModel>.Instance.dataUpdated -= UpdateHandler;     
        }

        /// <summary>
        /// Dispatches on the model's update code. A spirit id change redraws the panel, but only a
        /// spirit point update reactivates the hidden panel and closes the waiting view. Other
        /// codes are ignored.
        /// </summary>
        private void UpdateHandler(object sender, int code)
        {
            if (code == Singleton<PrimordialSpiritModel>.Instance.UPDATE_SPIRIT_ID)
            {
                updateSpiritData();
            }
            else if (code == Singleton<PrimordialSpiritModel>.Instance.UPDATE_SPIRIT_POINT)
            {
                this.gameObject.SetActive(true);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
                lblSpiritPointValue.text = Singleton<PrimordialSpiritModel>.Instance.spiritPoint + "";
            }
        }

        /// <summary>
        /// isJinJie is reset first, so it stays false unless this refresh finds the item 120000
        /// requirement. _effectLock is released at the end even when the current id has no table
        /// entry.
        /// </summary>
        private void updateSpiritData()
        {
            uint currentId = Singleton<PrimordialSpiritModel>.Instance.currentSpiritId;

            isJinJie = false;

            SysSpiritVo currentSpiritVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>(currentId);
            if (currentSpiritVo != null)
            {
                // Eight levels per step. Step 3 with att_name 5 gives (3 - 1) * 8 + 5 = 21, so the
                // slider reads 21 / 64 ≈ 0.33 and the label shows 21/64.
                int currentLevel = (currentSpiritVo.step - 1) * 8 + currentSpiritVo.att_name;

                int totalLevel = 64;
                slider.value = currentLevel / (totalLevel * 1f);
                slider.gameObject.FindInChild<UILabel>("num").text = string.Format("{0}/{1}", currentLevel, totalLevel);

                // When there is no next entry, the upgrade button is hidden and the requirement
                // text keeps whatever it showed before.
                SysSpiritVo nextSpiritVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)currentSpiritVo.next);

                if (nextSpiritVo != null)
                {
                    btnUpgrade.SetActive(true);

                    // When att_name is 7 and the id is not 10001, the button gets the
                    // PrimordialSpiritView_700 caption. The requirement then names the first item
                    // in need_item, or falls back to level and spirit points when need_item yields
                    // no ids.
                    if (currentSpiritVo.att_name == 7 && currentId != 10001)
                    {
                        btnUpgrade.label.text = LanguageManager.GetWord("PrimordialSpiritView_700");
                        int[] itemIds = StringUtils.GetStringToInt(nextSpiritVo.need_item);
                        if (itemIds.Length > 0)
                        {
                            SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo((uint)itemIds[0]);
                            // Only item id 120000 arms isJinJie; any other first item leaves the
                            // click unguarded.
                            if (itemVo.id == 120000)
                            {
                                isJinJie = true;
                            }
                            lblRequiredContent.text = string.Format(LanguageManager.GetWord("PrimordialSpiritView_800"), nextSpiritVo.lvl_need, itemVo.name);
                        }
                        else
                        {
                            lblRequiredContent.text = string.Format(LanguageManager.GetWord("PrimordialSpiritView_1000"), nextSpiritVo.lvl_need, nextSpiritVo.spirit_point);
                        }
                    }
                    else
                    {
                        btnUpgrade.label.text = LanguageManager.GetWord("PrimordialSpiritView_900");
                        lblRequiredContent.text = string.Format(LanguageManager.GetWord("PrimordialSpiritView_1000"), nextSpiritVo.lvl_need, nextSpiritVo.spirit_point);
                    }
                }
                else
                {
                    btnUpgrade.SetActive(false);
                }

                //获取名字
                //分解成层
                int levelNameLength = currentSpiritVo.level_name.Length;

                // step_name is split at the length of level_name. With a level_name of 2
                // characters and a step_name of 5, the label shows the first 2 characters, a
                // full-width colon, then the last 3.
                lblCurLevelContent.text = currentSpiritVo.step_name.Substring(0, levelNameLength) + "：" + currentSpiritVo.step_name.Substring(levelNameLength);

                //---表现效果
                int startId = currentSpiritVo.id - currentSpiritVo.att_name;
                // Entries startId + 1 to startId + 7 fill the seven points. For example, id 10021
                // with att_name 5 gives startId 10016 and entries 10017 to 10023. All seven are
                // first drawn unhighlighted, then the first att_name entries are redrawn
                // highlighted.
                if (currentSpiritVo.att_name == 0)
                {
                    highlightProperties(startId, 7, false);
                }
                else
                {
                    highlightProperties(startId, 7, false);
                    highlightProperties(startId, currentSpiritVo.att_name);
                    //特效
                    if (!_effectLock)
                    {
                        // The effect plays on the point for att_name, pointObjs[att_name - 1], and
                        // only on refreshes after the first since the view opened.
                        com.game.module.effect.EffectMgr.Instance.CreateUIEffect("30011", pointObjs[currentSpiritVo.att_name - 1].transform.position);
                    }
                   
                }
                // Runs after highlightProperties, so additionProperties already holds this
                // refresh's values for the floating labels.
                calculateTotalProperties(currentSpiritVo.id);
            }
            _effectLock = false;
        }

        //高亮
        private void highlightProperties(int startId, int count, bool isHighlight = true)
        {
            // isHighlight picks green text and shows the yuan sprite in place of bg; false
            // restores white text and the bg sprite.
            string colorStr = isHighlight == true ? "[279800]" : "[FFFFFF]";

            // additionProperties is rebuilt on every call. After updateSpiritData it holds the
            // last call's values: the highlighted set when att_name is above 0, otherwise the
            // values of all seven reset entries.
            additionProperties.Clear();

            UILabel labelProterty = null;
            for (int i = 1; i <= count; i++)
            {
                SysSpiritVo spiritVo = BaseDataMgr.instance.GetDataById<SysSpiritVo>((uint)(startId + i));
                // attr is parsed as a property id followed by its value. An empty parse leaves
                // that point's label and sprites as they were.
                int[] attrPair = StringUtils.GetStringToInt(spiritVo.attr);
                if (attrPair.Length > 0)
                {
                    PropertyConst property = (PropertyConst)attrPair[0];
                    int value = attrPair[1];
                    additionProperties[property] = value;

                    // A point without a label child still gets its sprites switched.
                    labelProterty = pointObjs[i - 1].FindInChild<UILabel>("label");
                    if (labelProterty)
                    {
                        labelProterty.text = string.Format(colorStr + "{0} + {1}[-]", Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(property,false), value);
                    }

                    pointObjs[i - 1].FindInChild<UISprite>("bg").SetActive(!isHighlight);
                    pointObjs[i - 1].FindInChild<UISprite>("yuan").SetActive(isHighlight);

                }
            }
        }

        //更新总属性
        private void calculateTotalProperties(int currentSpiritId)
        {
            // Only these six properties are shown, and record below starts each of them at zero.
            Dictionary<PropertyConst, UILabel> proTabel = new Dictionary<PropertyConst, UILabel>() 
            { 
                {PropertyConst.hp, lblPropTotalHp},
                {PropertyConst.att_min,lblPropTotalAttMin},
                {PropertyConst.att_max,lblPropTotalAttMax},
                {PropertyConst.hurt,lblPropTotalHurt},
                {PropertyConst.def_m,lblPropTotalDefM},
                {PropertyConst.def_p,lblPropTotalDefP},
            };

            Dictionary<uint, object> db = BaseDataMgr.instance.GetDicByType<SysSpiritVo>();

            if (db != null)
            {
                Dictionary<PropertyConst, int> record = new Dictionary<PropertyConst, int>() 
                { 
                    {PropertyConst.hp,0},
                    {PropertyConst.att_min,0},
                    {PropertyConst.att_max,0},
                    {PropertyConst.hurt,0},
                    {PropertyConst.def_m,0},
                    {PropertyConst.def_p,0},
                };

                int updateType = -1;
                // The table is walked in the dictionary's enumeration order. The loop stops at the
                // first entry whose id is above currentSpiritId, so the totals add the attr of
                // every entry enumerated before that point.
                foreach (KeyValuePair<uint, object> kv in db)
                {
                    SysSpiritVo vo = kv.Value as SysSpiritVo;
                    if (vo == null || vo.id > currentSpiritId)
                    {
                        break;
                    }

                    int[] attrPair = StringUtils.GetStringToInt(vo.attr);
                    if (attrPair.Length > 0)
                    {

                        record[(PropertyConst)attrPair[0]] += attrPair[1];
                        // updateType ends as the property of the last entry walked, or -1 if that
                        // entry has no attr.
                        updateType = attrPair[0];
                    }
                    else
                    {
                        updateType = -1;
                    }
                    
                }
                foreach (KeyValuePair<PropertyConst, UILabel> kv in proTabel)
                {
                    kv.Value.text = string.Format("{0} + {1}", Assets.Scripts.com.game.consts.PlayerConst.getPropertyNameById(kv.Key,false), record[kv.Key]);
                    // A floating label appears only for that last property, only when this refresh
                    // recorded a non-zero addition for it, and only after the first refresh since
                    // the view opened.
                    if (updateType == (int)kv.Key && additionProperties.ContainsKey(kv.Key) && additionProperties[kv.Key] != 0 && !_effectLock)
                    {
                        // The floating label copies font, depth, pivot, alignment and overflow
                        // from the total label and sits 5 units to the right of it, so it reads as
                        // part of that line.
                        UILabel labelFloating = NGUITools.AddChild<UILabel>(kv.Value.transform.parent.gameObject, "tween_label");
                       
                        labelFloating.text = string.Format("[279800]{0}[-]", "+" + additionProperties[kv.Key]);
                        
                        labelFloating.fontSize = kv.Value.fontSize;
                        labelFloating.depth = kv.Value.depth;
                        labelFloating.bitmapFont = kv.Value.bitmapFont;
                        labelFloating.trueTypeFont = kv.Value.trueTypeFont;
                        labelFloating.ambigiousFont = kv.Value.ambigiousFont;
                        labelFloating.pivot = kv.Value.pivot;
                        labelFloating.alignment = kv.Value.alignment;
                        labelFloating.overflowMethod = kv.Value.overflowMethod;
                        labelFloating.transform.localPosition = new Vector3(kv.Value.transform.localPosition.x + kv.Value.width + 5, kv.Value.transform.localPosition.y, kv.Value.transform.localPosition.z);

                        // Over 0.8 seconds the label fades to alpha 0 and rises 30 units; the
                        // OnEnd of each tween destroys it.
                        TweenAlpha tA = TweenAlpha.Begin(labelFloating.gameObject, 0.8f, 0.0f);
                        tA.OnEnd.Add(new EventDelegate(delegate() { UnityEngine.Object.Destroy(labelFloating.gameObject); }));
                        TweenPosition tP = TweenPosition.Begin(labelFloating.gameObject, 0.8f, new Vector3(labelFloating.transform.localPosition.x, labelFloating.transform.localPosition.y + 30, labelFloating.transform.localPosition.z));
                        tP.OnEnd.Add(new EventDelegate(delegate() { UnityEngine.Object.Destroy(labelFloating.gameObject); }));
                    }
                }
            }

        }

    }
}
