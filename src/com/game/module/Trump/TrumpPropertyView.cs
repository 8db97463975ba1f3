/*
 * Drives a trump's property panel. initView must run first: it stores the panel root and a tips
 * object, finds the panel's TweenPlay, and wires a tips button so the tips object shows only while
 * the button is held. SetPetProperty fills the titles and the description, then writes one line
 * for each listed property. PlayForward and PlayReverse use the tween found by initView.
 */
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using com.u3d.bases.loader;
using UnityEngine;

namespace Com.Game.Module.Trump
{
	class TrumpPropertyView
	{
		public GameObject gameObject;
        public GameObject ziZhiGo;
		private TweenPlay tweenPlay;
        public TrumpVo currentTrumpVo;
		//初始化
        public void initView(GameObject go, GameObject ziZhiTipsGo)
		{
			gameObject = go;
            ziZhiGo = ziZhiTipsGo;
			tweenPlay = NGUITools.FindInChild<TweenPlay>(gameObject, string.Empty);
			Button btnZiZhi = NGUITools.FindInChild<Button>(gameObject, "content/attr/zizhi/btn_tips");
			btnZiZhi.onPress = onBtnZiZhiPress;
		}
		public void SetPetProperty(TrumpVo trump)
		{
            NGUITools.FindInChild<UILabel>(gameObject, "content/title1").text = LanguageManager.GetWord("TrumpPropertyView_100");
            NGUITools.FindInChild<UILabel>(gameObject, "content/title2").text = LanguageManager.GetWord("TrumpPropertyView_200");
            NGUITools.FindInChild<UILabel>(gameObject, "content/txt1").text = trump.SysTrump.desc;

            string pText="";
            foreach (KeyValuePair<PropertyConst, long> item in trump.propertyDic)
            {
                // Only positive values are listed, and revenge and combo are always left out. For
                // example, a dictionary of {an attribute at 120, another at 0, combo at 5} yields
                // a single line: the first attribute's name from VoUtils.GetRoleAttr, then "：120"
                // and a newline.
                if (item.Value > 0 && item.Key != PropertyConst.revenge && item.Key != PropertyConst.combo)
                {
					pText += string.Format("{0}：{1}", VoUtils.GetRoleAttr((int)item.Key), item.Value);
                    pText += "\n";
                }
            }
            NGUITools.FindInChild<UILabel>(gameObject, "content/attr/txt").text = pText;

            UILabel cPower = NGUITools.FindInChild<UILabel>(gameObject, "content/attr/zizhi");
            // The zizhi label is emptied on every call, so no text from an earlier trump remains.
            cPower.text = string.Empty;
		}
        
        /// <summary>
        /// onPress passes true when the button goes down and false when it is released, so the tips
        /// object is visible only while held.
        /// </summary>
        private void onBtnZiZhiPress(GameObject go, bool state)
        {
            ziZhiGo.SetActive(state);
        }

		public void PlayForward()
		{
			tweenPlay.PlayForward();
		}

		public void PlayReverse()
		{
			tweenPlay.PlayReverse();
		}
		public void clear()
		{
			currentTrumpVo = null;
		}
	}
}
