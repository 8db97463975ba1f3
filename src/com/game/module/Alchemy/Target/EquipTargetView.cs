/*
 * Shows a popup of cumulative equipment goals for one kind: polish, strengthen or train.
 * OpenView(TargetType) stores the kind before the base open, and update dispatches on it once the
 * view has opened. Each setter reads the player's total level for its kind and lists every goal
 * row from config, coloured by whether the row id is reached. It then spreads the accumulated
 * bonus properties across two columns in turn. The view is destroyed when closed and drawn on the
 * top UI layer.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using com.game.manager;

namespace com.game.module.Alchemy.Target
{
    /// <summary>
    /// 装备目标属性 页面
    /// </summary>
    internal class EquipTargetView : BaseView<EquipTargetView>
    {
        /// <summary>
        /// labelTotal shows the total level, labelAttr holds the goal list, and the two attr-total
        /// labels are the left and right bonus columns.
        /// </summary>
        private UILabel labelTotal;
        private UILabel labelAttrTotal;
        private UILabel labelAttrTotal2;
        private UILabel labelAttr;
        private UIGrid grid;

        public override string url
        {
            get {
                return "UI/Alchemy/EquipTargetView.assetbundle";
            }
        }

        public override bool isDestroy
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
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            base.Init();
            labelTotal = FindInChild<UILabel>("total");
            labelAttrTotal = FindInChild<UILabel>("attrTotal");
            labelAttrTotal2 = FindInChild<UILabel>("attrTotal2");
            grid = FindInChild<UIGrid>("attr/grid");
            // Every goal row is written into the single label at grid child "0".
            labelAttr = FindInChild<UILabel>(string.Format("attr/grid/{0}",0));
            
            FindInChild<Button>("btn_close").onClick = delegate {
                CloseView();
            };
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Runs after every open and reads tt, so the kind must be set first. A plain OpenView
            // keeps the previous kind, which is Polish on the very first open.
            update();
        }

        private void update()
        {
            switch (tt){
                case TargetType.Polish:
                    setPolish();
                    break;
                case TargetType.Strength:
                    setStrength();
                    break;
                case TargetType.Train:
                    setTrain();
                    break;
            }
        }

        private void setStrength()
        {
            // A goal row counts as reached when its id is at most this total. For example, with a
            // total of 120, row 100 shows green and row 150 dark.
            long total = StrengthenMode.Instance.GetStrengthLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_100"), total);
            string attrStr = string.Empty;
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, long> attrDict = StrengthenMode.Instance.GetTargetProperty();
            List<SysEquipStrTargetVo> voList = BaseDataMgr.instance.GetDataListByType<SysEquipStrTargetVo>();
            foreach (SysEquipStrTargetVo vo in voList) {
                // Each row's att holds a property id at index 0 and a value at index 1, formatted
                // through VoUtils.
                attrStr += ColorUtils.GetColorText(vo.id <= total?"[279800]":"[4e321e]", string.Format(LanguageManager.GetWord("EquipTargetView_200"), 
                                            vo.id, 
                                            VoUtils.GetRoleAttr((int)vo.att[0]), 
                                            VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)(int)vo.att[0], vo.att[1])))+"\n";
            }
            labelAttr.text = attrStr;
            int count = 0;

            string leftText = string.Empty;
            string rightText = string.Empty;
            // Entries go left, right, left in the order the dictionary enumerates them, so the
            // first, third and fifth go in the left column.
            foreach (KeyValuePair<Assets.Scripts.com.game.consts.PropertyConst, long> kv in attrDict){
                string line = VoUtils.RoleAttrFormat(kv.Key, (uint)kv.Value,false,true) + "\n";
                if (count % 2 == 0)
                {
                    leftText += line;
                }
                else { 
                    rightText += line;
                }
                count++;
            }
            labelAttrTotal.text = leftText;
            labelAttrTotal2.text = rightText;
        }

        /// <summary>
        /// Works like setStrength, but uses polish totals, polish goal rows and format word 400.
        /// The bonus values are ints.
        /// </summary>
        private void setPolish()
        {
            long total = PolishMode.Instance.GetPolishLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_300"), total);
            string attrStr = string.Empty;
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> attrDict = PolishMode.Instance.GetTargetProperty();
            List<SysEquipPolishTargetVo> voList = BaseDataMgr.instance.GetDataListByType<SysEquipPolishTargetVo>();
            foreach (SysEquipPolishTargetVo vo in voList)
            {
                attrStr += ColorUtils.GetColorText(vo.id <= total ? "[279800]" : "[4e321e]", string.Format(LanguageManager.GetWord("EquipTargetView_400"),
                                            vo.id,
                                            VoUtils.GetRoleAttr((int)vo.att[0]),
                                            VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)(int)vo.att[0], vo.att[1]))) + "\n";
            }
            labelAttr.text = attrStr;
            int count = 0;

            string leftText = string.Empty;
            string rightText = string.Empty;
            foreach (KeyValuePair<Assets.Scripts.com.game.consts.PropertyConst, int> kv in attrDict)
            {
                string line = VoUtils.RoleAttrFormat(kv.Key, (uint)kv.Value,false,true) + "\n";
                if (count % 2 == 0)
                {
                    leftText += line;
                }
                else
                {
                    rightText += line;
                }
                count++;
            }
            labelAttrTotal.text = leftText;
            labelAttrTotal2.text = rightText;
        }

        /// <summary>
        /// Uses train totals and grow goal rows, and shares format word 200 with setStrength.
        /// </summary>
        private void setTrain()
        {
            int total = StrengthenMode.Instance.GetTrainLvTotal();
            labelTotal.text = string.Format(LanguageManager.GetWord("EquipTargetView_500"), total);
            string attrStr = string.Empty;
            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> attrDict = StrengthenMode.Instance.GetTrainProperty();
            List<SysEquipGrowTargetVo> voList = BaseDataMgr.instance.GetDataListByType<SysEquipGrowTargetVo>();
            foreach (SysEquipGrowTargetVo vo in voList)
            {
                attrStr += ColorUtils.GetColorText(vo.id <= total ? "[279800]" : "[4e321e]", string.Format(LanguageManager.GetWord("EquipTargetView_200"),
                                            vo.id,
                                            VoUtils.GetRoleAttr((int)vo.att[0]),
                                            VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)(int)vo.att[0], vo.att[1]))) + "\n";
            }
            labelAttr.text = attrStr;
            int count = 0;

            string leftText = string.Empty;
            string rightText = string.Empty;
            foreach (KeyValuePair<Assets.Scripts.com.game.consts.PropertyConst, int> kv in attrDict)
            {
                string line = VoUtils.RoleAttrFormat(kv.Key, (uint)kv.Value,false,true) + "\n";
                if (count % 2 == 0)
                {
                    leftText += line;
                }
                else
                {
                    rightText += line;
                }
                count++;
            }
            labelAttrTotal.text = leftText;
            labelAttrTotal2.text = rightText;
        }

        /// <summary>
        /// Polish is the first member, so it is the default value of tt.
        /// </summary>
        public enum TargetType
        {
            Polish,
            Strength,
            Train
        }

        private TargetType tt;

        /// <summary>
        /// Stores the kind before opening, because HandleAfterOpenView reads it to choose the
        /// content.
        /// </summary>
        public void OpenView(TargetType type)
        {
            tt = type;
            OpenView();
        }
    }
}
