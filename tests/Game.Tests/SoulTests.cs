using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class SoulTests
    {
        [Fact]
        public void SoulTabAsksTheSoulsAndShowsTheBagTheServerGives()
        {
            // The bag (area 1) holds soul 50001 at level 3 (instance 901) in cell 1.
            GameServer.Server server = Client.Serve(Client.World + "on 81.1\nreply 81.1 bool false u8 1 [ u32 50001 u16 3 u32 901 u8 1 u32 0 ]\n");
            const string cell = "ViewTree/MiddleLayer/RoleView/Soul/right/Grid/1";
            try
            {
                Client.EnterWorld(server);
                RoleView role = Singleton<RoleView>.Instance;
                role.OpenProView();
                // Open when its first tab (the attributes) is up, as a player sees it.
                Client.Frames(() => Singleton<RolePropView>.Instance.IsOpened);
                // The soul tab clones the first cell of its role ring, monster list and bag, which
                // the prefab holds and a placeholder lacks until looked for.
                foreach (string first in new[] { "left/role/0", "right/type/0", "right/Grid/1" }) role.FindChild("Soul/" + first);
                EngineLoop.click(role.FindChild("left/ckb_soul"));
                Client.Frames(() => EngineLoop.Find(cell + "/icon/lv")?.GetComponent<UILabel>().text == "Lv.3");

                var souls = (System.Collections.Generic.Dictionary<Com.Game.Module.Soul.SoulRepos, System.Collections.Generic.List<PCustomDataType.PSoul>>)Reach.Get(Reach.Instance("Com.Game.Module.Soul.SoulMode"), "DicAllSoul");
                Assert.Equal(901u, souls[Com.Game.Module.Soul.SoulRepos.bag][0].id);
                Assert.Equal("Lv.3", EngineLoop.Find(cell + "/icon/lv").GetComponent<UILabel>().text);
                Assert.Equal("", EngineLoop.Find("ViewTree/MiddleLayer/RoleView/Soul/right/Grid/2/icon/lv").GetComponent<UILabel>().text);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find("ViewTree/MiddleLayer/RoleView/btn_close"));
                Client.Stop(server);
            }
        }
    }
}
