/*
 * Drives the system-setting window end to end against a served shipped game. The main view's
 * settings button opens it, and the account label and world-voice toggle reflect
 * SystemSettingMode. Unticking the toggle changes the mode at once, and closing the window saves
 * the change to local variables. The friends-only toggle is then flipped on and off across two
 * openings, and each close waits until LoveMode reports the new value. The finally block always
 * stops the server, so later tests in the AppNet collection start from a stopped server.
 */
using Assets.Scripts.com.game.module.Love;
using com.game;
using Com.Game.Module.SystemSetting;
using com.game.module.test;
using com.game.Public.LocalVar;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SystemSettingTests
    {
        [Fact]
        public void TheSettingsButtonOpensTheSettingsAndAChangedSettingIsKeptOnClose()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                SystemSettingMode mode = Singleton<SystemSettingMode>.Instance;
                // Set before opening so the toggle's first state is known; the assert below
                // expects it ticked.
                mode.WorldVoice = true;
                EngineLoop.click(EngineLoop.Find("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_setting"));
                SystemSettingView view = Singleton<SystemSettingView>.Instance;
                Client.Frames(() => view.IsOpened);
                // One more frame after IsOpened lets the window fill its widgets before they are
                // read.
                EngineLoop.Frames(1);

                Transform window = view.gameObject.transform.Find("window");
                Assert.Equal("SystemSettingView.AccountId10001", window.Find("txt_userId").GetComponent<UILabel>().text);
                UIToggle worldVoice = window.Find("ckbWorldVoice").GetComponent<UIToggle>();
                Assert.True(worldVoice.value);

                // Unticking world voice turns it off; closing keeps it for the player.
                EngineLoop.click(worldVoice.gameObject);
                Assert.False(mode.WorldVoice);
                EngineLoop.click(view.gameObject.transform.Find("btn_close").gameObject);
                Assert.False(view.IsOpened);
                // The stored flag bit masked by 16 must read zero after close, which shows the
                // close step wrote the unticked setting.
                Assert.Equal(0, LocalVarManager.GetInt("Setting_Flags") & 16);

                // Friends only is the server's (76.10 on closing): ticked, it is on when the settings open again.
                foreach (bool on in new[] { true, false })
                {
                    Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_setting");
                    Client.Frames(() => view.IsOpened);
                    EngineLoop.Frame();
                    UIToggle friLimit = view.gameObject.transform.Find("window/ckbFriLimit").GetComponent<UIToggle>();
                    // The first pass (on = true) expects the box unticked and the second expects
                    // it ticked, so each pass undoes the one before and the loop ends with
                    // friends-only off again.
                    Assert.Equal(!on, friLimit.value);
                    EngineLoop.click(friLimit.gameObject);
                    EngineLoop.click(view.gameObject.transform.Find("btn_close").gameObject);
                    Client.Frames(() => Singleton<LoveMode>.Instance.IsFriLimit == on);
                }

                // Restores world voice and saves it so the changed local setting does not stay
                // behind for other tests that read the stored variables.
                mode.WorldVoice = true;
                mode.SaveSystemSettingToLocal();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
