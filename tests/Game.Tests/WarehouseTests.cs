using com.game.manager;
using com.game.module.Bag;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.module.Warehouse;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WarehouseTests
    {
        [Fact]
        public void WarehouseShowsTheStoredGoodsAndTakingOneOutEmptiesIt()
        {
            // On entering, repos 3 holds goods 7 (item 110001, 2 of them) in slot 1; taking it out
            // succeeds and the server sends it back with count 0.
            const string goods = "u32 110001 u16 {0} [ ] u32 7 u8 1 u32 0 u32 0 u8 0 [ ] u32 0";
            GameServer.Server server = Client.Serve(Client.World + "reply 5.1 u8 3 [ " + string.Format(goods, 2) + " ]\n" +
                "on 5.23\nreply 5.23 u16 0\nreply 5.1 u8 3 [ " + string.Format(goods, 0) + " ]\n");
            try
            {
                Client.EnterWorld(server);
                WarehouseMode mode = Singleton<WarehouseMode>.Instance;
                Client.Frames(() => mode.AllGoods.Count > 0);
                Assert.Equal(2, mode.AllGoods[7].count);

                WarehouseView view = Singleton<WarehouseView>.Instance;
                view.OpenView();
                Client.Frames(() => view.IsOpened);
                UILabel capacity = view.gameObject.transform.Find("left/lab_capacity").GetComponent<UILabel>();
                Assert.Equal("1/20", capacity.text);

                // In the save mode it opens in, a tap on the slot takes the goods out.
                EngineLoop.click(view.gameObject.transform.Find("left/content/PageView/0/0").gameObject);
                Client.Frames(() => mode.AllGoods.Count == 0);
                Assert.Equal("0/20", capacity.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    
        [Fact]
        public void TappingALockedSlotBuysEverySlotUpToItAtTheRisingPrice()
        {
            // Slots past the first 20 cost 10 diamonds plus 5 a slot beyond 20; the server opens 2.
            GameServer.Server server = Client.EnterWorld(Client.World + "on 5.16\nreply 5.16 u16 0 u8 3 u8 22\n");
            try
            {
                WarehouseView view = Singleton<WarehouseView>.Instance;
                view.OpenView();
                // Slot 22 is on the second page, which is built a frame later: slots 21 and 22 cost 15 + 20.
                BagItemView slot = null;
                Client.Frames(() => view.IsOpened && (slot = System.Array.Find(view.gameObject.transform.Find("left").GetComponentsInChildren<BagItemView>(), cell => cell.pos == 22)) != null);
                Assert.True(slot.isLock);
                EngineLoop.click(slot.gameObject);
                ConfirmView confirm = ConfirmMgr.Instance.CurrentConfirmView;
                Client.Frames(() => confirm.labTips != null);
                Assert.Contains("35", confirm.labTips.text);
                EngineLoop.click(confirm.btnOk.gameObject);
                Client.Frames(() => Singleton<WarehouseMode>.Instance.capacity == 22);
                Assert.EndsWith("/22", view.gameObject.transform.Find("left/lab_capacity").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Singleton<WarehouseMode>.Instance.capacity = WarehouseMode.CapacityStart;
                Client.Stop(server);
            }
        }
}
}
