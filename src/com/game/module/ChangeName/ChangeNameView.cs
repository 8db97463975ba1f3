/*
 * Popup where the player types a new name. A caller supplies a callback, the flow type and an
 * optional cost through OpenView. HandleAfterOpenView then sets the length limit, titles and money
 * label from those values. Edits are cleaned as they are typed. OK validates the text and hands it
 * to the callback. The view does not close itself on success; the controller closes it after the
 * server confirms the change.
 */
using com.u3d.bases.display.character;
using com.game.module.test;
using com.game.vo;
using System;
using UnityEngine;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using Com.Game.Module.Trump;

namespace com.game.module.ChangeName
{
    class ChangeNameView : BaseView<ChangeNameView>
    {
        UILabel title1;
        UILabel title2;
        UIInput input;
        Button btn_ok;

        UILabel lab_Money;
        int showMoney;

        ChangeNameCallBack callback;
        ChangeNameType type;

        public ChangeNameView()
        {
        }

        public override string url
        {
            get { return "UI/ChangeName/ChangeNameView.assetbundle"; }
        }

        public override Boolean isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        public override bool IsFullUI
        {
            get { return false; }
        }

        override protected void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) {
                CloseView();
            };
            title1 = this.FindInChild<UILabel>("title1");
            title2 = this.FindInChild<UILabel>("title2");
            input = this.FindInChild<UIInput>("input");
            input.onChange.Add(new EventDelegate(LimitSpecialChar));
            btn_ok = this.FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;

            lab_Money = this.FindInChild<UILabel>("money");

        }

        /// <summary>
        /// Runs on every input change and removes all spaces and newlines, so "a b\n" becomes "ab".
        /// </summary>
        private void LimitSpecialChar()
        {
            string input = this.input.value;
            input = input.Replace(" ", string.Empty);
            input = input.Replace("\n", string.Empty);
            this.input.value = input;
        }

        override protected void HandleAfterOpenView()
        {
            // The money label is shown only for a positive cost, so the default 0 hides it.
            NGUITools.SetActive(lab_Money, showMoney > 0);
            lab_Money.text = showMoney.ToString();

            // Role names allow 7 characters and pet names 5. The same number sets the input limit
            // and fills the title2 hint.
            int maxLenth = 7;
            if (type == ChangeNameType.pet)
            {
                maxLenth = 5;
                title1.text = LanguageManager.GetWord("ChangeNameControl_400");
            }
            else
            {
                title1.text = LanguageManager.GetWord("ChangeNameView_200");
            }
            input.characterLimit = maxLenth;
            title2.text = string.Format(LanguageManager.GetWord("ChangeNameView_300"), maxLenth);

        }

        /// <summary>
        /// Checks run in order: an empty name, then a name hit by ChatView's filter, and each
        /// failure shows a message and stops. With no callback, a valid name does nothing.
        /// </summary>
        void OnOk(GameObject obj)
        {
            if (StringUtils.isEmpty(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("ChangeNameView_100"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (Singleton<ChatView>.Instance.ContainsFilterName(input.value))
            {
                MessageManager.Show(LanguageManager.GetWord("RoleCreateView_700"), MessageManager.ShowType.NORMAL);
                return;
            }
            if (callback != null)
            {
                callback(input.value);
            }
        }

        /// <summary>
        /// Stores the arguments before the base OpenView so that HandleAfterOpenView and OnOk use
        /// this call's values; showMoney defaults to 0 for free renames.
        /// </summary>
        public void OpenView(ChangeNameCallBack callback, ChangeNameType _type, int showMoney = 0)
        {
            this.callback = callback;
            this.type = _type;
            this.showMoney = showMoney;
            OpenView();
        }

    }
}
