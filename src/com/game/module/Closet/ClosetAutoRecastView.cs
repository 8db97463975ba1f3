/*
 * Shows a top-layer panel where the player picks one of four quality colors for automatic
 * recasting, then starts it with the diamond button. Init reads the four list labels, tints them
 * and keeps their texts. Picking a row copies that text and tint into the selected label, closes
 * the toggle and writes the choice into the static ClosetRecast.color. OnDiam copies that value
 * into the ClosetRecast singleton's ColorNum, sets isAuto, calls AutoRecast(true) and closes the
 * view.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using com.game.Public.Confirm;
using UnityEngine;

namespace Com.Game.Module.Closet
{
    public class ClosetAutoRecastView : BaseView<ClosetAutoRecastView>
    {
        
        private UILabel mySelected;
        private UIToggle selectToggle;
        private List<string> selectList = null;
        public ClosetAutoRecastView()
        {
           
        }
        public override string url
        {
            get { return "UI/Closet/ClosetAutoRecastView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }
        public override Boolean isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            selectList = new List<string>();
            FindInChild<Button>("btnClose").onClick=delegate(GameObject o)
            {
                CloseView();
            };
            FindInChild<Button>("btnDiam").onClick=OnDiam;
            selectToggle = FindInChild<UIToggle>("selectQaulity/my");
            mySelected = FindInChild<UILabel>("selectQaulity/my/name");

            // List rows 1 to 4 map to color codes 4 to 7; for example row 2 (i = 1) is tinted with
            // ConvertColor(5) and selecting it stores 5.
            for (int i = 0; i < 4; i++ )
            {
                UILabel ulSelect = FindInChild<UILabel>("selectQaulity/list/" + (i+1) + "/name");
                ulSelect.color = GoodsConst.ConvertColor(i+4,false);
                selectList.Add(ulSelect.text);
                // Copies the loop counter so each click handler keeps its own row index instead of
                // the value i has after the loop ends.
                int index = i;
                FindInChild<Button>("selectQaulity/list/" + (index + 1)).onClick = delegate(GameObject o)
                {    
                    mySelected.text = selectList[index];
                    selectToggle.value = false;
                    ClosetRecast.color = (byte)(index + 4);
                    mySelected.color =GoodsConst.ConvertColor(ClosetRecast.color,false);
                };
                
            }
                // Shows the stored choice when the panel opens; ClosetRecast.color must already be
                // between 4 and 7, since it indexes selectList as color - 4.
                mySelected.text = selectList[ClosetRecast.color - 4];
                mySelected.color = GoodsConst.ConvertColor(ClosetRecast.color,false);


        }




        private void OnDiam(GameObject o)
        {
            Singleton<ClosetRecast>.Instance.isAuto = true;
            Singleton<ClosetRecast>.Instance.ColorNum = (byte)ClosetRecast.color;
            Singleton<ClosetRecast>.Instance.AutoRecast(true);
            CloseView();
        }
    }
}
