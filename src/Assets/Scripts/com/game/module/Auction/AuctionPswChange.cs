/*
 * Menu dialog with two buttons. One opens the password modify dialog and the other the password
 * cancel dialog; either way this dialog then closes itself.
 */
using UnityEngine;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswChange : BaseView<AuctionPswChange>
    {
        Button btn1;
        Button btn2;

        public override string url
        {
            get { return "UI/Auction/AuctionPswChange.assetbundle"; }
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
            btn1 = FindInChild<Button>("btn_update");
            btn2 = FindInChild<Button>("btn_cancel");

            // Both buttons share one handler, which tells them apart by the GameObject it
            // receives.
            btn1.onClick = btn2.onClick = onConfirm;
        }

        void onConfirm(GameObject go)
        {
            // Any sender other than btn1 falls through to the cancel dialog.
            if (go == btn1.gameObject)
            {
                Singleton<AuctionPswModify>.Instance.OpenView();
            }
            else
            {
                Singleton<AuctionPswCancel>.Instance.OpenView();
            }
            CloseView();
        }
    }
}
