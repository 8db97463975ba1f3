/*
 * Dialog that asks once for the password and sends the trimmed text to
 * AuctionControl.requestCancelPsw, then closes.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswCancel : BaseView<AuctionPswCancel>
    {
        UIInput input2;
        public override string url
        {
            get { return "UI/Auction/AuctionPswCancel.assetbundle"; }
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
            input2 = FindInChild<UIInput>("inp_2");
            input2.characterLimit = AuctionMode.LIMIT;
            input2.validation = UIInput.Validation.Alphanumeric;
            input2.value = Singleton<AuctionMode>.Instance.defaultPsw;

            FindInChild<Button>("confirm").onClick = onConfirm;
        }

        void onConfirm(GameObject go)
        {
            string pw1 = input2.value.Trim();

            // Same length and placeholder checks as the setting dialog, but there is no second
            // field to compare.
            if (pw1.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
                return;
            }

            if (pw1 == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
                return;
            }

            Singleton<AuctionControl>.Instance.requestCancelPsw(pw1);
            // Closes right after sending; the result arrives through AuctionControl.
            CloseView();
        }
    }
}
