/*
 * Drives the client against a served copy of the shipped world. A tap on an NPC's figure must open
 * that NPC's dialog with its name and speech labels. Reopening the dialog for an NPC id the world
 * lacks must leave it shut. The server is stopped in finally whether or not an assertion fails.
 */
using com.game.module.NpcDialog;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class NpcDialogTests
    {
        [Fact]
        public void ClickingAnNpcOpensItsDialogAndAnUnknownNpcClosesIt()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                // Entering inside the try means Stop still runs if entering the world fails.
                Client.EnterWorld(server);
                // A tap on NPC 100002's figure (its display, 200_100002) walks the player to it (MeControler's ray,
                // AutoRoad), whose arrival opens its dialog (ClickEventHandler).
                NpcDialogView view = Singleton<NpcDialogView>.Instance;
                Client.Tap("200_100002");
                Client.Frames(() => view.IsOpened);
                Assert.Equal("npc_100002", view.FindInChild<UILabel>("name").text);
                Assert.Equal("npc_100002_speak", view.FindInChild<UILabel>("talk").text);
                view.CloseView();

                // Id 999 names no NPC of this world, so OpenView has nothing to show for it.
                Singleton<NpcDialogModel>.Instance.CurrentNpcId = 999;
                view.OpenView();
                // Waits a fixed five frames rather than on a condition, because the expected
                // outcome is that nothing opens.
                EngineLoop.Frames(5);
                Assert.False(view.IsOpened);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
