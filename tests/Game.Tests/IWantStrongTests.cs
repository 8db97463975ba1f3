using com.game;
using com.game.module.IWantStrong;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.BossBook;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class IWantStrongTests
    {
        [Fact]
        public void StrongerButtonListsTheWaysForThePlayersLevelWithTheirProgress()
        {
            // The fight points the view sums come from what the world entry brings: no boss cards, no
            // mounts, nothing worn (worn piece 601, if any, is taken off: count 0).
            GameServer.Server server = Client.Serve(Client.World + "reply 87.1 [ ]\nreply 5.1 u8 2 [ u32 200001 u16 0 [ ] u32 601 u8 1 u32 0 u32 0 u8 0 [ ] u32 0 ]\n" +
                "on 66.1\nreply 66.1 [ ]\n");
            try
            {
                Client.EnterWorld(server);
                Client.Frames(() => Singleton<MountMode>.Instance.MountList != null && Singleton<BossBookMode>.Instance.ListBossBooks != null
                    && Singleton<RoleMode>.Instance.equipList.Count == 0);
                EngineLoop.click(Singleton<MainTopLeftView>.Instance.gameObject.transform.Find("btn_bq").gameObject);
                IWantStrongView view = Singleton<IWantStrongView>.Instance;
                Client.Frames(() => view.IsOpened);

                // The level-30 row (gems, id 52): no gems worn, so 0 of its 1200 target.
                Transform row = view.gameObject.transform.Find("Container/grid/0");
                Assert.Equal("stronger_52", row.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("0/1200", row.Find("slider/label").GetComponent<UILabel>().text);
                Assert.Equal(0f, row.Find("slider").GetComponent<UISlider>().value);
                Assert.False(view.gameObject.transform.Find("Container/grid/showMsg").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
