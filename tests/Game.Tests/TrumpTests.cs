using System.Collections.Generic;
using Com.Game.Module.Trump;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TrumpTests
    {
        [Fact]
        public void PetListFromTheServerShowsInThePetWindow()
        {
            // Pushed on entering the world: the (empty) normal pet group, and pet 7 of kind 192,
            // named "Fluffy", quality 0, level 12.
            GameServer.Server server = Client.EnterWorld(Client.World + "reply 38.14 u16 0 u8 1 [ ] [ ]\nreply 38.1 [ u32 7 u8 0 u16 12 i32 0 [ ] " +
                "u32 192 u32 0 u16 0 u32 0 str Fluffy u64 3000 u16 0 [ ] [ ] [ ] u32 0 u32 0 u16 0 [ ] [ ] u32 0 [ ] u32 0 [ ] [ ] ]\n");
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 1);
                Assert.Equal("Fluffy", TrumpMode.Instance.GetTrumpByTrumpId(192).Name);

                TrumpView view = Singleton<TrumpView>.Instance;
                // The pet button of the main screen's bottom right.
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(2);
                GameObject item = GameObject.Find(view.gameObject.name + "/trumplist/panel/right/container/192");
                Assert.Equal("[00d124]Fluffy[-]", item.transform.Find("name").GetComponent<UILabel>().text);
                Assert.Equal("12", item.transform.Find("level/label").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                TrumpMode.Instance.SetTrumpList(new List<PTrump>());
                Client.Stop(server);
            }
        }
    }
}
