/*
 * Checks the avatar menu reached from the love window's zone tab. Choosing the photo button
 * records an OpenCamera call at the end of SdkCalls.log and closes the picker. Choosing delete
 * raises RoleMode's UPDATE_AVATAR_DELETE update, which carries the player's id. A temporary
 * handler on dataUpdatedWithParam captures that parameter and is removed straight after the tap.
 */
using com.game.module.takePhoto;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TakePhotoTests
    {
        [Fact]
        public void TheZonesAvatarButtonOffersTheCameraOrDeletingTheAvatar()
        {
            // The love window's zone tab, its avatar button (level 80): the camera is the SDK's; deleting asks the role's.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string avatar = "ViewTree/MiddleLayer/LoveView/PersonalZoneView/btn_AvatarOption";
            try
            {
                AvatarSelectView view = Singleton<AvatarSelectView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_personalZone");
                Client.TapShown("ViewTree/MiddleLayer/LoveView/tabs/tab_zone");
                Client.TapShown(avatar);
                Client.TapShown("ViewTree/MiddleLayer/AvatarSelectPanel/grid/btn_photo");
                Assert.Equal("OpenCamera TakePhoto", SdkCalls.log[SdkCalls.log.Count - 1]);
                Assert.False(view.IsOpened);

                object deleted = null;
                // Keeps deleted unchanged for any other update code, so only the delete event's
                // parameter is kept.
                DataUpateHandlerWithParam handler = (sender, code, param) => deleted = code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_DELETE ? param : deleted;
                Singleton<RoleMode>.Instance.dataUpdatedWithParam += handler;
                Client.Tap(avatar);
                Client.TapShown("ViewTree/MiddleLayer/AvatarSelectPanel/grid/btn_delete");
                // Removed before the asserts so the handler does not stay on the shared RoleMode
                // singleton after this check.
                Singleton<RoleMode>.Instance.dataUpdatedWithParam -= handler;
                Assert.Equal("10001", deleted);
                Assert.False(view.IsOpened);
                Client.Tap("ViewTree/MiddleLayer/LoveView/btnClose");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
