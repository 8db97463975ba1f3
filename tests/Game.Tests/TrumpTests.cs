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
        public void ThePetButtonOpensThePetWindowWithThePetsPushedOnEnteringTheWorld()
        {
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Frames(() => TrumpMode.Instance.AllTrumps != null && TrumpMode.Instance.AllTrumps.Count == 2);
                Assert.Equal("Fluffy", TrumpMode.Instance.GetTrumpByTrumpId(192).Name);

                TrumpView view = Singleton<TrumpView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_fabao");
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(2);
                // Pet 7 of kind 192 "Fluffy" at level 12, pet 8 of kind 203 "Spot" of quality 1 at level 5.
                Transform list = view.gameObject.transform.Find("trumplist/panel/right/container");
                Assert.Equal("[00d124]Fluffy[-]", list.Find("192/name").GetComponent<UILabel>().text);
                Assert.Equal("12", list.Find("192/level/label").GetComponent<UILabel>().text);
                Assert.Equal("[00d124]Spot+1[-]", list.Find("203/name").GetComponent<UILabel>().text);
                Assert.True(view.gameObject.transform.Find("trumplist/panel/function/pet").GetComponent<UIToggle>().value);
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
