/*
 * Reuses the shared confirm dialog to offer re-entering a wild boss map after an error code.
 * Callers use OpenView(errorCode, mapId), which stores both values before opening so that
 * HandleAfterOpenView can choose the message. Retry looks up the map's transfer point and asks
 * MapMode to change scene to it. Cancel and close just close the dialog.
 */
using UnityEngine;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;

namespace com.game.module.WildBoss
{
    class WildBossRetryView : BaseView<WildBossRetryView>
    {
        Button btnCancel;
        Button btnClose;
        Button btnRetry;
        UILabel txtLabel;
        ushort errorCode;
        uint mapId;

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override string url
        {
            get
            {
                return "UI/Confirm/ConfirmView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btnCancel = FindInChild<Button>("tanchuang1/btn_quxiao");
            btnClose = FindInChild<Button>("tanchuang1/btn_close");
            btnRetry = FindInChild<Button>("tanchuang1/btn_queding");
            txtLabel = FindInChild<UILabel>("tanchuang1/tip");
            
            btnCancel.label.text = LanguageManager.GetWord("WildBossRetryView_100");
            btnRetry.label.text = LanguageManager.GetWord("WildBossRetryView_200");

            // The chained assignment gives cancel and close the same handler.
            btnCancel.onClick = btnClose.onClick = (GameObject go) =>
            {
                CloseView();
            };

            btnRetry.onClick = (GameObject e) =>
            {
                // Retry is disabled for 0.5 seconds to block repeated scene change requests from
                // fast clicks. It is only re-enabled if the dialog is still open and its object
                // still exists.
                NGUITools.SetButtonEnabled(btnRetry, false);
                vp_Timer.In(0.5f, () =>
                {
                    if(IsOpened && gameObject != null)
                        NGUITools.SetButtonEnabled(btnRetry, true);
                });

                // The scene change lands on the map's transfer target point, cast to unsigned
                // coordinates.
                MapTransferVo vo = AppMap.Instance.GetMapPointByMapid(mapId);
                Singleton<MapMode>.Instance.changeScene(mapId, false, (uint)vo.tar_tx, (uint)vo.tar_ty);
            };
        }

        public void OpenView(ushort _errorCode, uint _mapId)
        {
            // These are stored before base.OpenView, so they are in place when HandleAfterOpenView
            // builds the text.
            errorCode = _errorCode;
            mapId = _mapId;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Error code 5800 picks one message and every other code picks the other. Both get the
            // same suffix.
            txtLabel.text = (errorCode == 5800 ? LanguageManager.GetWord("WildBossRetryView_300") : LanguageManager.GetWord("WildBossRetryView_400")) + LanguageManager.GetWord("WildBossRetryView_500");

        }
    }
}
