using com.game.module.GuardSprite;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.Public.Confirm;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class GuardSpriteTests
    {
        [Fact]
        public void GuardSpriteViewListsTheGuardsWithThoseThePlayerHas()
        {
            // Entry: guard 1 active (level 1) and equipped; guard 2 (after guard 1) not yet active.
            GameServer.Server server = Client.Serve(Client.World.Replace("on 1.6\nreply 1.6 u16 0\n",
                "on 1.6\nreply 1.6 u16 0\nreply 63.1 u8 1 [ u8 1 u8 1 u32 0 u8 0 [ ] ]\n"));
            try
            {
                Client.EnterWorld(server);
                GuardSpriteMode mode = Singleton<GuardSpriteMode>.Instance;
                Client.Frames(() => mode.guardInfo != null && mode.guardInfo.equippedId == 1);
                GuardSpriteView view = Singleton<GuardSpriteView>.Instance;
                Singleton<RoleView>.Instance.OpenSprite();
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("lab_activeNum").text != "");

                Assert.Equal("GuardSpriteView_1001/2", view.FindInChild<UILabel>("lab_activeNum").text);
                string titles = "";
                foreach (Transform item in view.FindChild("panel/grid").transform)
                    if (item.gameObject.activeSelf) titles += item.Find("lab_title").GetComponent<UILabel>().text + ";";
                Assert.Equal("guard_1;guard_2;", titles);
                Assert.NotEqual("GuardSpriteView_2000", view.FindInChild<UILabel>("lab_fightPoint").text);
                Singleton<RoleView>.Instance.CloseView();
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void ActivatingTheNextGuardAsksToConfirmAndCountsItActive()
        {
            // Guard 1 active and equipped; activating guard 2 is accepted and the server sends the new guard list.
            GameServer.Server server = Client.Serve(Client.World.Replace("on 1.6\nreply 1.6 u16 0\n",
                "on 1.6\nreply 1.6 u16 0\nreply 63.1 u8 1 [ u8 1 u8 1 u32 0 u8 0 [ ] ]\n") +
                "on 63.2\nreply 63.2 u16 0\nreply 63.1 u8 1 [ u8 1 u8 1 u32 0 u8 0 [ ] | u8 2 u8 1 u32 0 u8 0 [ ] ]\n");
            try
            {
                Client.EnterWorld(server);
                GuardSpriteMode mode = Singleton<GuardSpriteMode>.Instance;
                Client.Frames(() => mode.guardInfo != null && mode.guardInfo.activeList.Count == 1);
                GuardSpriteView view = Singleton<GuardSpriteView>.Instance;
                Singleton<RoleView>.Instance.OpenSprite();
                Client.Frames(() => view.IsOpened && view.FindInChild<UILabel>("lab_activeNum").text == "GuardSpriteView_1001/2");
                Transform second = null;
                foreach (Transform item in view.FindChild("panel/grid").transform)
                    if (item.gameObject.activeSelf && item.Find("lab_title").GetComponent<UILabel>().text == "guard_2") second = item;

                ConfirmMgr.Instance.CurrentConfirmView = null;
                EngineLoop.click(second.Find("btn_state").gameObject);
                Client.Frames(() => ConfirmMgr.Instance.CurrentConfirmView?.btnOk != null);
                EngineLoop.click(ConfirmMgr.Instance.CurrentConfirmView.btnOk.gameObject);
                Client.Frames(() => mode.guardInfo.activeList.Count == 2);
                EngineLoop.Frames(2);

                Assert.Equal("GuardSpriteView_1002/2", view.FindInChild<UILabel>("lab_activeNum").text);
                Singleton<RoleView>.Instance.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
