/*
 * A top-layer pop-up where the player picks one of two quality entries for automatic summoning and
 * then confirms. Init builds the option list from the prefab labels. The choice is stored in
 * MarkView.color as a 1-based index. OnOk asks for confirmation, and on acceptance calls
 * MarkView.SetAuto and closes the view.
 */
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    public class AutoSummonView : BaseView<AutoSummonView>
    {
        private UILabel mySelected;
        private UIToggle selectToggle;
        /// <summary>
        /// Option texts are read from the prefab labels in Init. Indexes 0 and 1 match entries 1
        /// and 2 under selectQaulity/list.
        /// </summary>
        private List<string> selectList;

        public AutoSummonView()
        { }

        public override string url
        {
            get { return "UI/Alchemy/AutoSummonView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType => ViewLayer.TopLayer;


        protected override void Init()
        {
            selectList = new List<string>();
            FindInChild<Button>("btnClose").onClick = go => {
                CloseView();
            };
            FindInChild<Button>("btn_ok").onClick = OnOk;
            selectToggle = FindInChild<UIToggle>("selectQaulity/my");
            mySelected = FindInChild<UILabel>("selectQaulity/my/name");
            for (int i = 0; i < 2; i++)
            {
                UILabel label = FindInChild<UILabel>("selectQaulity/list/" + (i + 1) + "/name");
                label.color = getColor(i);
                selectList.Add(label.text);
                // Copies i so each click handler keeps its own entry. A C# for loop shares one
                // variable, so capturing i would leave every handler holding 2.
                int index = i;
                FindInChild<Button>("selectQaulity/list/" + (index + 1)).onClick = go => {
                    mySelected.text = selectList[index];
                    selectToggle.value = false;
                    // Stored 1-based, so picking the first entry (index 0) sets color to 1.
                    MarkView.color = index + 1;
                    mySelected.color = getColor(index);
                };
            }
            // Shows the saved choice on open by turning the 1-based value back into an index. For
            // example, color 2 selects the orange second entry.
            mySelected.text = selectList[MarkView.color-1];
            mySelected.color = getColor(MarkView.color - 1);
        }

        /// <summary>
        /// Maps an option index to its colour: 0 is purple, 1 is orange, and anything else is
        /// white.
        /// </summary>
        private Color getColor(int i)
        {
            if (i == 0)
            {
                return ColorConst.PURPLE_COLOR;
            }
            if (i == 1)
            {
                return ColorConst.ORANGE_COLOR;
            }
            return ColorConst.WHITE_COLOR;
        }

        private void OnOk(GameObject o)
        {
            // The bag count of goods 100064 picks both the prompt and the confirm key. Any count
            // above zero uses the _100 text with MARK_TEN; zero uses the _200 text with
            // MARK_TEN_DIAM.
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100064);
            ConfirmMgr.Instance.ShowOkCancelAlert2(count > 0? LanguageManager.GetWord("AutoSummonView_100") : LanguageManager.GetWord("AutoSummonView_200"), count > 0? "MARK_TEN" : "MARK_TEN_DIAM", () =>
            {
                Singleton<MarkView>.Instance.SetAuto();
                CloseView();
            });

        }


    }
}
