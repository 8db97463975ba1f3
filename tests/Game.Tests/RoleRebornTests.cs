/*
 * Checks the rebirth flow. The level-up potion raises the role to 150, the rebirth button appears,
 * and its view shows what the first rebirth needs and the attributes before and after. The rebirth
 * request is then granted. Reach.Codes collects the codes the rebirth mode receives, so the test
 * waits for the first and checks it is 1.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class RoleRebornTests
    {
        [Fact]
        public void AtLevel150TheRebornButtonShowsWhatTheFirstRebirthNeedsAndTheRebirthMovesTheLevelOn()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string button = "ViewTree/BaseLayer/MainView/topright/horizontal/btn_roleReborn";
            try
            {
                // Shared with RoleTests; it uses the potion from the bag and closes the bag again.
                RoleTests.UseTheLevelUpPotion();
                Client.Frames(() => EngineLoop.Find(button).activeInHierarchy);
                Client.Tap(button);
                Transform view = Screen.Opened(ViewLayer.MiddleLayer, "RoleRebornView");

                // Level 150 and 10000 gold meet the 150 and 2000 that rebirth 0 -> 1 needs: both green.
                Assert.Equal("[279800]150[-]", view.Find("needLv").GetComponent<UILabel>().text);
                Assert.Equal("[279800]2000[-]", view.Find("cost").GetComponent<UILabel>().text);
                Assert.Contains("1", view.Find("rebornNext").GetComponent<UILabel>().text);
                // The attributes of rebirth 0 and of rebirth 1, a row each (SysRoleRebirthVo).
                Assert.Equal("[8f602f]PropertyConst.hp+[-][4e321e]1000[-]", view.Find("attrsCur/0").GetComponent<UILabel>().text);
                Assert.Equal("[8f602f]PropertyConst.def_p+[-][4e321e]200[-]", view.Find("attrsReborn/1").GetComponent<UILabel>().text);

                // Granted: level 151 (rebirth 1, level 1) and 3000 gold; the next rebirth needs 300 and 4000.
                List<int> codes = Reach.Codes(Reach.Instance("com.game.module.RoleReborn.RoleRebornMode"));
                Client.Tap("ViewTree/MiddleLayer/RoleRebornView/btnReborn");
                Client.Frames(() => codes.Count > 0);
                // Exactly one code was received, and it is 1.
                Assert.Equal(new[] { 1 }, codes);
                // The 3000 gold left is below the 4000 needed, so the cost now carries the
                // [ff0000] tag.
                Assert.Equal("[ff0000]4000[-]", view.Find("cost").GetComponent<UILabel>().text);
                Assert.Equal("1RoleRebornMode_1001 hero", EngineLoop.Find("ViewTree/BaseLayer/MainView/topleft/juese/name").GetComponent<UILabel>().text);
                // The button hides again after the rebirth.
                Assert.False(EngineLoop.Find(button).activeInHierarchy);
                Client.Tap("ViewTree/MiddleLayer/RoleRebornView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
