using Assets.Scripts.com.game.module.Joystick;
using com.game;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class JoystickTests
    {
        [Fact]
        public void TheCityScreensStickFollowsADragWhilePressed()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                // The city screen opens it under its bottom-left corner, at 150, 100.
                JoystickView view = Singleton<JoystickView>.Instance;
                Client.Frames(() => view.IsOpened);

                Transform root = view.gameObject.transform;
                Assert.Same(Singleton<com.game.module.main.MainView>.Instance.FindChild("bottomleft").transform, root.parent);
                Assert.Equal(new Vector3(150, 100), root.localPosition);
                NGUIJoystick stick = root.Find("joystick/button").GetComponent<NGUIJoystick>();
                root.Find("joystick/button").gameObject.SendMessage("OnPress", true);
                root.Find("range").gameObject.SendMessage("OnDrag", new Vector2(0, 50));
                Assert.Equal(new Vector2(0, 0.5f), stick.position);
                root.Find("joystick/button").gameObject.SendMessage("OnPress", false);
                Assert.Equal(Vector2.zero, stick.position);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
