/*
 * Collects the password before a protected action without sending it anywhere. On confirm it
 * stores the trimmed text in AuctionMode.psw, records the "do not remind" checkbox in
 * noMoreTipAuctionPswTmp, runs the callback passed to OpenView, and closes. The checkbox only
 * takes lasting effect when AuctionMode later reports a buy or sell success.
 */
using UnityEngine;
using com.game.module.test;
using System;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswVerify : BaseView<AuctionPswVerify>
    {
        UIInput input2;
        EventDelegate.Callback callBack;

        public override string url
        {
            get { return "UI/Auction/AuctionPswVerify.assetbundle"; }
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

            // The checkbox is read only at confirm time, so closing through btn_close leaves the
            // previous Tmp value.
            Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = FindInChild<UIToggle>("notTips/ckb_danxuan_gou").value;
            Singleton<AuctionMode>.Instance.psw = pw1;
            // Opening through the plain OpenView leaves callBack at whatever it held before. If
            // that is null, only the stored password changes.
            if (callBack != null)
                callBack();
            CloseView();
        }

        public void OpenView(EventDelegate.Callback callBack)
        {
            // The callback is stored before opening so that onConfirm can reach it.
            this.callBack = callBack;
            OpenView();
        }
    }
}
