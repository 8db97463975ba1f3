/*
 * Dialog for setting a new auction password. Both inputs start filled with the placeholder text
 * and accept only letters and digits, up to AuctionMode.LIMIT characters. On confirm the trimmed
 * values are checked, then AuctionControl.requestSetPsw is called and the dialog closes.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPasswordSetting : BaseView<AuctionPasswordSetting>
    {
        UIInput input1;
        UIInput input2;
        public override string url
        {
            get { return "UI/Auction/AuctionPasswordSetting.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = go => { CloseView(); };
            FindInChild<Button>("confirm").onClick = onConfirm;

            input1 = FindInChild<UIInput>("inp_1");
            input2 = FindInChild<UIInput>("inp_2");
            input1.value = input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
            input1.characterLimit = input2.characterLimit = AuctionMode.LIMIT;
            input1.validation = input2.validation = UIInput.Validation.Alphanumeric;
        }

        void onConfirm(GameObject go)
        {
            string pw1 = input1.value.Trim();
            string pw2 = input2.value.Trim();

            // Checks run in order and stop at the first failure, each with its own error:
            // mismatch, then shorter than 6, then still the placeholder.
            if (pw1 != pw2)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_100"));
                return;
            }
            
            if (pw1.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
                return;
            }

            // Both inputs are prefilled with defaultPsw, so this rejects a submission where
            // nothing was typed over it.
            if (pw1 == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
                return;
            }

            Singleton<AuctionControl>.Instance.requestSetPsw(pw1);
            // Closes right after sending, without waiting for the server's answer.
            CloseView();
        }
    }
}
