/*
 * Fills a detail panel once, in Init, for the slot stored in TianGongMode.selectTianGongVO: name,
 * level, fight point, the slot's ratio, and the share of the placed trump's properties that the
 * ratio grants. Each nonzero property is scaled, rounded up and dealt in turn into three columns.
 * Pressing the trump's name opens its tips, and releasing closes them.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using PCustomDataType;
using com.game.data;
using com.game.module.test;
using Assets.Scripts.com.game.module.Tips;
using com.game.manager;
using Com.Game.Module.Tips;
using Assets.Scripts.com.game.consts;
using System;


namespace com.game.module.tiangong.view
{
	public class TianGongProperty : BaseView<TianGongProperty>
	{
        private UILabel lab_name;
        private UILabel lab_power;
        private UILabel lab_src;
        private UILabel lab_rate;
        private UILabel lab_prop1;
        private UILabel lab_prop2;
        private UILabel lab_prop3;
        private UILabel lab_wu;

        public override string url
		{
            get{ return "UI/TianGong/TianGongProperty.assetbundle"; }
		}
		public override bool isDestroy
		{
			get { return true; }
		}
		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}
		public override void CloseView()
		{
            base.CloseView();
		}
		protected override void Init()
		{
			Button btn_close = FindInChild<Button>("btn_close");

			btn_close.onClick = (go) => CloseView();

            lab_name = FindInChild<UILabel>("lab_name");
            lab_power = FindInChild<UILabel>("lab_power");
            lab_src = FindInChild<UILabel>("lab_src");
            lab_src.GetComponent<UIWidgetContainer>().onPress = OnTrumpNamePress;
            lab_rate = FindInChild<UILabel>("lab_rate");
            lab_prop1 = FindInChild<UILabel>("lab_prop1");
            lab_prop2 = FindInChild<UILabel>("lab_prop2");
            lab_prop3 = FindInChild<UILabel>("lab_prop3");
            lab_wu = FindInChild<UILabel>("lab_wu");

            // When there is no selection, an error is logged and the labels keep their prefab
            // text.
            TianGongItemVO vo = Singleton<TianGongMode>.Instance.selectTianGongVO;
            if (vo == null)
            {
                Debug.LogError("没有获取到天宫数据");
                return;
            }
            lab_name.text = "lv." + vo.pvo.lvl + " " + vo.tiangongVO.name;
            lab_power.text = LanguageManager.GetWord("TianGongProperty_100") + vo.pvo.fightPoint;

            // Percent value; for example, a ratio of 1250 gives 12.5.
            float _rate = vo.growUpVO.ratio / 100f;
            lab_rate.text = _rate + "%";
            string msg1 = string.Empty;
            string msg2 = string.Empty;
            string msg3 = string.Empty;
            TrumpVo trumpVo= vo.trumpVO;
            // Without a trump, the source shows in red, lab_wu is shown, and the three property
            // columns are set to empty strings.
            if (trumpVo == null)
            {
                lab_src.text = "[ff0000]" + LanguageManager.GetWord("TianGongProperty_200");
                NGUITools.SetActive(lab_wu, true);
            }
            else
            {
                NGUITools.SetActive(lab_wu, false);
                // [u]...[-] is NGUI underline markup on the trump name, which is the pressable
                // label.
                lab_src.text = "[u]"+Com.Game.Module.Trump.TrumpLogic.GetPetName(trumpVo.pTrump.quality,trumpVo.Name,true)+"[-]";
                int _num = 0;
                foreach (KeyValuePair<PropertyConst, long> keyValues in trumpVo.propertyDic)
                {
                    if (keyValues.Value == 0) continue;
                    // Scaled by _rate percent and rounded up: 200 at 12.5 gives 25, and 7 at 12.5
                    // gives 0.875, shown as 1.
                    int actValue =(int)Math.Ceiling(keyValues.Value * _rate / 100);
                    if (actValue > 0)
                    {
                        // _num cycles 1, 2, 3, 1 and so on, so the first, fourth and seventh shown
                        // lines go to the first column; results of zero or below do not advance
                        // it.
                        if ((++_num) == 4)
                            _num = 1;
                        string propLine = string.Format("{0}: {1}", VoUtils.GetRoleAttr((int)keyValues.Key), actValue);
                        propLine += "\n";
                        switch (_num)
                        {
                            case 1:
                                msg1 += propLine;
                                break;
                            case 2:
                                msg2 += propLine;
                                break;
                            case 3:
                                msg3 += propLine;
                                break;
                        }
                    }
                }
            }
            lab_prop1.text = msg1;
            lab_prop2.text = msg2;
            lab_prop3.text = msg3;
		}

        /// <summary>
        /// A press opens the tips anchored to the pressed widget when a trump is placed; any
        /// release closes TrumpTipsView.
        /// </summary>
        private void OnTrumpNamePress(GameObject go, bool state)
        {
            if (state)
            {
                TianGongItemVO vo = Singleton<TianGongMode>.Instance.selectTianGongVO;
                TrumpVo trump = vo.trumpVO;
                if (trump != null)
                    Singleton<TipsManager>.Instance.openTrumpTips(trump, go.GetComponent<UIWidgetContainer>(), PopupRule.A_AutoRule);
            }
            else
            {
                Singleton<TrumpTipsView>.Instance.CloseView();
            }
        }

        protected override void HandleAfterOpenView()
        {
           
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
            
        }
    }
}
