/*
 * Checks the main screen's virtual joystick: it must hang under the bottom-left anchor, move the
 * player while pressed and dragged, and stop him after release. A drag offset is read back as the
 * stick's position. The player's world position is sampled before, during and after the drag to
 * show that movement starts and then ends.
 */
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
        public void TheCityScreensStickPressedAndDraggedWalksThePlayerTillReleased()
        {
            // Serving and entering are separate calls here, so the server exists before the world
            // is entered.
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                // The city screen opens it under its bottom-left corner, at 150, 100.
                JoystickView view = Singleton<JoystickView>.Instance;
                Client.Frames(() => view.IsOpened);

                Transform root = view.gameObject.transform;
                // The stick's parent must be the main view's bottomleft object itself.
                Assert.Same(Singleton<com.game.module.main.MainView>.Instance.FindChild("bottomleft").transform, root.parent);
                Assert.Equal(new Vector3(150, 100), root.localPosition);
                NGUIJoystick stick = root.Find("joystick/button").GetComponent<NGUIJoystick>();
                Vector3 from = AppMap.Instance.me.GoBase.transform.position;
                EngineLoop.press(Client.Shown("ViewTree/BaseLayer/MainView/bottomleft/Joystick/range")); // held, as a finger does
                EngineLoop.drag(new Vector2(0, 50));
                // An upward drag of 50 reads as y 0.5 on the stick, with x left at 0.
                Assert.Equal(new Vector2(0, 0.5f), stick.position);
                EngineLoop.Wait(0.5f);
                Vector3 to = AppMap.Instance.me.GoBase.transform.position;
                Assert.True(to.z > from.z + 0.5f, from + " to " + to); // up the screen
                EngineLoop.release();
                // Releasing returns the stick to zero at once.
                Assert.Equal(Vector2.zero, stick.position);
                EngineLoop.Wait(1f); // the step begun ends, and he stands
                to = AppMap.Instance.me.GoBase.transform.position;
                // Two positions taken half a second apart must be equal, which shows the player
                // has stopped.
                EngineLoop.Wait(0.5f);
                Assert.Equal(to, AppMap.Instance.me.GoBase.transform.position);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
