/*
 * Lets the player step through the equipment positions from SoulStarMode, shows the selected one
 * and tells parentView which position is selected. Init wires the arrow, embed, get and rules
 * buttons. onChangePos moves curIndex with wrap-around and then calls updateView. updateView
 * fetches the position list again and fills the position name, three property lines, the level and
 * the percentage from SysStarSoulExpVo. parentView must be assigned before updateView or
 * onChangePos runs, because both call changeEquip on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.module.SoulStar;
using com.game.data;
using PCustomDataType;

namespace Assets.Scripts.com.game.module.SoulStar
{
    public class SoulStarEmb : SimpleView,ISoulStarSubView
    {
       
        /// <summary>
        /// curIndex persists across updateView calls and indexes equipPos, so getEquipPos must
        /// return more than curIndex entries or updateView fails.
        /// </summary>
        private int curIndex = 0;
        private PCustomDataType.PEquipPos curEquipPos;
        private Button left,right,btn_emb,btn_get;
        private UILabel posName,attr1,attr2,attr3,grade,addition;
        public SoulStarView parentView;
        protected override void Init()
        {
            posName = FindInChild<UILabel>("posName");
            grade = FindInChild<UILabel>("grade");
            left = FindInChild<Button>("btnLeft");
            right = FindInChild<Button>("btnRight");
            btn_get = FindInChild<Button>("btn_get");
            btn_emb = FindInChild<Button>("btn_emb");
            // Both arrow buttons share one handler, which tells them apart by comparing the
            // clicked object with left.
            right.onClick = left.onClick = onChangePos;
            btn_emb.onClick = onEmb;
            btn_get.onClick = onGet;
            attr1 = FindInChild<UILabel>("attrsPanel/attr1");
            attr2 = FindInChild<UILabel>("attrsPanel/attr2");
            attr3 = FindInChild<UILabel>("attrsPanel/attr3");
            addition = FindInChild<UILabel>("labl2");
            FindInChild<Button>("rules").onClick = OpenDescView;
        }

        private void OpenDescView(GameObject go)
        {
            global::com.game.Public.Rules.RulesView.instance.ShowWindow(LanguageManager.GetWord("RulesView_100"), 256, null);
        }

        private void onEmb(GameObject go)
        {
            // curEquipPos is only assigned in updateView, so updateView must have run before this
            // button is pressed.
            Singleton<SoulStarControl>.Instance.requestOneKeyPutOn(curEquipPos.pos);
        }

        private void onGet(GameObject go)
        {
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(248, null);
        }

        private void onChangePos(GameObject go)
        {
            int index = curIndex;
            if (go == left.gameObject)
            {
                index--;
            }
            else
            {
                index++;
            }
            // Wraps at both ends: with four positions, left at 0 gives -1 and becomes 3, and right
            // at 3 gives 4 and becomes 0.
            if (index < 0)
            {
                index = equipPos.Count - 1;
            }
            else if (index >= equipPos.Count)
            {
                index = 0;
            }
            // With a single position the wrap lands back on curIndex, so nothing is refreshed or
            // reported.
            if (index != curIndex)
            {
                curIndex = index;
                updateView();
                parentView.changeEquip(curEquipPos);
            }
        }

        private List<PEquipPos> equipPos;

        public void updateView(object data = null)
        {
            // The list is fetched again on every call, so curIndex is applied to whatever the mode
            // returns now.
            equipPos = Singleton<global::com.game.module.SoulStar.SoulStarMode>.Instance.getEquipPos();

            curEquipPos = equipPos[curIndex];
            parentView.changeEquip(curEquipPos);

            posName.text = global::com.game.consts.GoodsConst.GetEquipPosName(curEquipPos.pos);

            string[] descs = Singleton<SoulStarMode>.Instance.getPropDesc(curEquipPos);

            attr1.text = descs[0];
            attr2.text = "[279800]" + descs[1] + "[-]";
            attr3.text = descs[2];

            uint myLvl = curEquipPos.starSoulLvl;
            SysStarSoulExpVo data1 = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysStarSoulExpVo>(myLvl);

            grade.text = "[4e321e]Lv." + myLvl + "([-][279800]+" + data1.percent / 100 + "%[-][4e321e])[-]";
            addition.text = LanguageManager.GetWord("SoulStarEmb_100") + data1.percent / 100 + "%[-])";
        }
    }

}
