/*
 * A panel offering three choices for the player's avatar: two buttons pass different mode strings
 * to AppNet.main.OpenCamera, one asks the RoleMode singleton to delete the avatar, and each of
 * these, like the close button, then closes the panel.
 */
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using Com.Game.Module.Role;
using UnityEngine;

namespace com.game.module.takePhoto
{
    public class AvatarSelectView : BaseView<AvatarSelectView>
    {
        Button btn_close;
        Button btn_photo;
        Button btn_camera;
        Button btn_delete;
        public override string url
        {
            get
            {
                return "UI/Love/AvatarSelectPanel.assetbundle";
            }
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
                return ViewLayer.MiddleLayer;
            }
        }
        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (go) => { CloseView(); };

            btn_photo = FindInChild<Button>("grid/btn_photo");
            // The camera request is sent before CloseView, so the panel closes right after asking,
            // without waiting for any photo to come back.
            btn_photo.onClick = (go) => { AppNet.main.OpenCamera("TakePhoto");CloseView(); };

            btn_camera = FindInChild<Button>("grid/btn_camera");
            btn_camera.onClick = (go) => {AppNet.main.OpenCamera("takeCamera");  CloseView(); };

            btn_delete = FindInChild<Button>("grid/btn_delete");
            btn_delete.onClick = (go) => { Singleton<RoleMode>.Instance.DeleteMyAvatar();CloseView(); };
        }
    }
}
