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
        public void DestroyedEquipmentIsAnsweredWithTheGoodsGainedInTheNewItemsAlert()
        {
            // Destroying equipment 77 gives 3 of item 1001.
            GameServer.Server server = Client.Serve("on 14.5\nreply 14.5 u16 0 [ u32 1001 u32 3 ]\n");
            try
            {
                Client.Connect();
                List<int> codes = new List<int>();
                Singleton<Equip1Mode>.Instance.dataUpdated += (sender, code) => codes.Add(code);
                Singleton<Equip1Control>.Instance.EquipDestroy(new List<PKeyValue> { new PKeyValue { key = 77, val = 1 } });
                CommonNewItemsAlertView alert = Singleton<CommonNewItemsAlertView>.Instance;
                Client.Frames(() => alert.IsOpened);

                Assert.Equal(new[] { Singleton<Equip1Mode>.Instance.UPDATE_EQUIP_DESTORY }, codes);
                Assert.Contains("[UILabel \"item_1001\"]", EngineLoop.Dump("ViewTree/TopUILabyer/CommonNewItemsAlertView"));
                alert.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
