using com.game;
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
        public void TheAvatarChoiceOpensTheCameraOrDeletesTheAvatarAndCloses()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                // As the personal zone's avatar button opens it (the love window's zone tab).
                AvatarSelectView view = Singleton<AvatarSelectView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                EngineLoop.click(view.gameObject.transform.Find("grid/btn_photo").gameObject);
                Assert.Equal("OpenCamera TakePhoto", SdkCalls.log[SdkCalls.log.Count - 1]);
                Assert.False(view.IsOpened);

                object deleted = null;
                Singleton<RoleMode>.Instance.dataUpdatedWithParam += (sender, code, param) => deleted = code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_DELETE ? param : deleted;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                EngineLoop.click(view.gameObject.transform.Find("grid/btn_delete").gameObject);
                Assert.Equal("10001", deleted);
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
