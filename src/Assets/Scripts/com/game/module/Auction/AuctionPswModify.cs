/*
 * Dialog for changing the password. inp_0 holds the old password, and inp_1 and inp_2 hold the new
 * one twice; all are prefilled with the placeholder and limited like the other password inputs. On
 * confirm the trimmed values go to AuctionControl.requestModifyPsw, old first, then new, and the
 * dialog closes.
 */
using UnityEngine;
using com.game.module.test;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswModify : BaseView<AuctionPswModify>
    {
        UIInput input1;
        UIInput input2;
        UIInput input0;
        public override string url
        {
            get { return "UI/Auction/AuctionPswModify.assetbundle"; }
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
            input0 = FindInChild<UIInput>("inp_0");
            input1.characterLimit = input2.characterLimit = input0.characterLimit = AuctionMode.LIMIT;
            input1.validation = input2.validation = input0.validation = UIInput.Validation.Alphanumeric;
            input1.value = input2.value = input0.value = Singleton<AuctionMode>.Instance.defaultPsw;
        }

        void onConfirm(GameObject go)
        {
            // Only the new pair is validated below; the old password is passed on after trimming.
            string pw0 = input0.value.Trim();
            string pw1 = input1.value.Trim();
            string pw2 = input2.value.Trim();

            // The new pair must match, be at least 6 characters and differ from the placeholder.
            // The first failing check shows its error and stops.
            if(pw1 != pw2)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_100"));
                return;
            }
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
            Singleton<AuctionControl>.Instance.requestModifyPsw(pw0,pw1);
            CloseView();
        }
    }
}
