using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class IdentifyTests
    {
        [Fact]
        public void TheBagEquipmentsTipsOpenTheIdentifyWindowWhoseIdentifyShowsTheIdentifiedTips()
        {
            // The shipped bag: equipment 20001 (instance 103, not yet identified) in slot 4; its first
            // identify (14.20) is answered, and the window shows its tips.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                Client.TapShown("ViewTree/MiddleLayer/BagView/content/PageView/0/3");
                Client.TapShown("ViewTree/TopUILabyer/EquiptTipsCompareView/left/EquiptTipsView/btnGrid/btn_identify");
                UILabel stones = Client.Shown("ViewTree/MiddleLayer/Identify/identify/left/item/num").GetComponent<UILabel>();
                Client.Frames(() => stones.text == "5/1");
                Assert.Equal("5/1", stones.text);
                Client.Tap("ViewTree/MiddleLayer/Identify/identify/left/btn");
                Transform tips = Client.Shown("ViewTree/TopUILabyer/EquiptTipsView").transform;
                Assert.Contains("equip_20001", tips.Find("lab_name").GetComponent<UILabel>().text);
                Client.Tap("ViewTree/TopUILabyer/EquiptTipsView/btn_close");
                Client.Tap("ViewTree/MiddleLayer/Identify/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
