using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Equip;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class EquipTests
    {
        [Fact]
        public void DestroyedEquipmentIsAnsweredAndOpensTheNewItemsAlert()
        {
            // Destroying equipment 77 gives 3 of item 1001 and 1 of item 100001 (the shipped 14.5).
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.Connect();
                List<int> codes = new List<int>();
                Singleton<Equip1Mode>.Instance.dataUpdated += (sender, code) => codes.Add(code);
                CommonNewItemsAlertView alert = Singleton<CommonNewItemsAlertView>.Instance;
                alert.CloseView(); // an alert left open queues the new goods behind its own
                Singleton<Equip1Control>.Instance.EquipDestroy(new List<PKeyValue> { new PKeyValue { key = 77, val = 1 } });
                Client.Frames(() => codes.Count > 0 && alert.IsOpened);

                Assert.Equal(new[] { Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_DESTORY }, codes);
                Assert.True(alert.IsOpened);
                alert.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
