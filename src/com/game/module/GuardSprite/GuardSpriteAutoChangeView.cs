/*
 * Lets the player pick one of four quality colours for automatic refining, then starts it. Init
 * takes the option labels from the prefab, colours them through GoodsConst, and stores the choice
 * in the static GuardSpriteStarView.color as a value from 4 to 7. Confirming turns on
 * GuardSpriteStarView's auto mode, calls its refine handler and closes this view.
 */
using UnityEngine;
using Proto;
using Assets.Scripts.com.game.consts;
using System.Collections.Generic;
using com.game.Public.Message;
using com.game.manager;
using com.game.utils;
using com.game.data;
using com.game.consts;
using com.game.cmd;
using com.net;
using com.game.vo;
using com.game.Public.LocalVar;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.map;
using com.game.Public.Confirm;
using Com.Game.Module.GuardShengZong;
using com.game.module.test;

namespace com.game.module.GuardSprite
{
    public class GuardSpriteAutoChangeView : BaseView<GuardSpriteAutoChangeView>
    {
        private const string PART_PATH = "UI/GuardSprite/GuardSpriteAutoChangeView.assetbundle";
        public override string url
        {
            get { return PART_PATH; }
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
                return ViewLayer.TopLayer;
            }
        }

        UILabel mySelected;

        UIToggle selectToggle;

        /// <summary>
        /// Option label texts in list order; entry k belongs to colour k + 4.
        /// </summary>
        List<string> selectList;

        protected override void Init()
        {
            this.selectList = new List<string>();
            this.FindInChild<Button>("btnClose").onClick = (o) => { this.CloseView(); };
            this.FindInChild<Button>("btn_ok").onClick = OnOk;

            this.selectToggle = this.FindInChild<UIToggle>("selectQaulity/my");
            this.mySelected = this.FindInChild<UILabel>("selectQaulity/my/name");

            // The options are children named "1" to "4", and child i + 1 maps to colour i + 4.
            for (int i = 0; i < 4; i++)
            {
                UILabel name = this.FindInChild<UILabel>("selectQaulity/list/" + (i + 1) + "/name");
                name.color = GoodsConst.ConvertColor(i + 4);
                selectList.Add(name.text);
                // A copy is taken because a for-loop variable is shared by every lambda created in
                // the loop. Without it, each button would see the final value 4.
                int index = i;
                this.FindInChild<Button>("selectQaulity/list/" + (index + 1)).onClick = (o =>
                {
                    this.mySelected.text = this.selectList[index];
                    // Unchecking the toggle collapses the dropdown after a choice.
                    this.selectToggle.value = false;
                    GuardSpriteStarView.color = index + 4;
                    this.mySelected.color = GoodsConst.ConvertColor(GuardSpriteStarView.color);
                });
            }
            // GuardSpriteStarView.color must already be between 4 and 7 here, because color - 4
            // indexes the four-entry list.
            this.mySelected.text = selectList[GuardSpriteStarView.color - 4];
            this.mySelected.color = GoodsConst.ConvertColor(GuardSpriteStarView.color);
        }

        private void OnOk(GameObject o)
        {
            // isAuto is set before the refine call, so that call starts in automatic mode.
            Singleton<GuardSpriteStarView>.Instance.isAuto = true;
            Singleton<GuardSpriteStarView>.Instance.OnClick_UpdateRefine(null);
            this.CloseView();
        }
    }
}
