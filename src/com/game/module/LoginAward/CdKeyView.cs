/*
 * Lets the player redeem a typed code. Pressing receive with a non-empty input shows WaitingView
 * and sends the code through LoginAwardMode. A success update clears the input and passes each
 * gift to CommonNewItemsAlertView before finishing with addComplete. Another button closes the
 * activity view and auto-walks to a fixed NPC.
 */
using UnityEngine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.module.test;
namespace com.game.module.LoginAward
{
    public class CdKeyView : BaseView<CdKeyView>
    {
        private UIInput inputLabel;
        private Button btn_receive;
        private Button btn_cancel;
        private Button btn_close;
        private Button btn_go;
        private UILabel tip;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        protected override void Init()
        {
            initView();
            initClick();
        }
        public override void Destroy()
        {
            base.Destroy();
            inputLabel = null;
            btn_receive = null;
        }
        private void initView()
        {
            inputLabel = NGUITools.FindInChild<UIInput>(gameObject, "inp_cdkey");
            btn_receive = NGUITools.FindInChild<Button>(gameObject, "btn_queding");
            tip = NGUITools.FindInChild<UILabel>(this.gameObject, "tip");
            // Replaces the tip text only when IsIdPlayTw is true; otherwise the prefab's text
            // stays.
            if (GameConst.IsIdPlayTw()) {
                tip.text = LanguageManager.GetWord("CdKeyView_300");
            }
            btn_go = this.FindInChild<Button>("btn_go");
            inputLabel.defaultText = LanguageManager.GetWord("CdKeyView_100");
            // Input is capped at 100 characters.
            inputLabel.characterLimit = 100;
        }

        private void initClick()
        {
            btn_receive.onClick = getCodeReceiveOnClick;
            btn_go.onClick = GoToNpc;
        }
        /// <summary>
        /// Closes the activity view first, then starts auto-pathing to that NPC.
        /// </summary>
        private void GoToNpc(GameObject go) {
            Singleton<Com.Game.Module.Activity.ActivityView>.Instance.CloseView();
            com.game.autoroad.AutoRoad.intance.MoveToNpc(100116, false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated += updateGetCodeHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated -= updateGetCodeHandler;
        }

        private void updateGetCodeHandler(object sender, int code)
        {
            if (sender == Singleton<LoginAwardMode>.Instance)
            {

                // Reacts only to the success code. Any other code from LoginAwardMode is ignored
                // here.
                if (code == Singleton<LoginAwardMode>.Instance.UPDATE_CODE_SUCCESS)
                {
                    inputLabel.value = string.Empty;
                    //通知CommonNewItemsAlertView 打开
                    var giftGoods = Singleton<LoginAwardMode>.Instance.MediaGiftGoodsList;
                    foreach(var goods in giftGoods){
                        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(goods.key, goods.val);
                    }
                    // Each gift is queued with its key and amount first; addComplete(0) follows
                    // once the whole list has been queued.
                    Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(0);
                }
            }

        }

        private void getCodeReceiveOnClick(GameObject go)
        {
            // An empty input returns without a request and without showing WaitingView.
            if (inputLabel.value == string.Empty)
            {
                return;
            }
            com.game.module.test.Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            Singleton<LoginAwardMode>.Instance.ApplyActivationCode(1, inputLabel.value);
        }

        public void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
