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
        public void TheBagsStoreTabShowsTheStoredGoodsAndTakingOneOutEmptiesIt()
        {
            // A player of VIP 5 (this world's 32.1), the shipped 2 of item 1001 (id 7) and 3 of item 1002 in the
            // warehouse; taking goods 7 out moves it to the bag.
            GameServer.Server server = Client.EnterWorld(Client.Shipped + VIPTests.Vip5);
            try
            {
                WarehouseMode mode = Singleton<WarehouseMode>.Instance;
                Client.Frames(() => mode.AllGoods.ContainsKey(7) && com.game.vo.MeVo.instance.vip == 5);
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                EngineLoop.Frames(5); // the bag's tabs start
                Client.Tap("ViewTree/MiddleLayer/BagView/function/ckb_store");
                WarehouseView view = Singleton<WarehouseView>.Instance;
                Client.Frames(() => view.IsOpened);
                UILabel capacity = view.gameObject.transform.Find("left/lab_capacity").GetComponent<UILabel>();
                Assert.Equal("2/20", capacity.text);

                // In the save mode it opens in, a tap on the slot takes the goods out.
                Client.Tap("ViewTree/MiddleLayer/WarehouseView/left/content/PageView/0/0");
                Client.Frames(() => !mode.AllGoods.ContainsKey(7));
                Assert.Equal("1/20", capacity.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TheStoreTabStaysShutBelowVip3()
        {
            // The shipped player is VIP 0: the bag's store tab says so and the bag's tab stays on.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                EngineLoop.Frames(5); // the bag's tabs start
                Client.Tap("ViewTree/MiddleLayer/BagView/function/ckb_store");
                EngineLoop.Frames(5);
                Assert.False(Singleton<WarehouseView>.Instance.IsOpened);
                Assert.False(EngineLoop.Find("ViewTree/MiddleLayer/BagView/function/ckb_store").GetComponent<UIToggle>().value);
                Assert.Contains(EngineLoop.Find("ViewTree/TopUILabyer").transform.GetComponentsInChildren<UILabel>(), label => label.text == "GoodsView_400");
                Client.Tap("ViewTree/MiddleLayer/BagView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }

        [Fact]
        public void TappingALockedSlotBuysEverySlotUpToItAtTheRisingPrice()
        {
            // Slots past the first 20 cost 10 diamonds plus 5 a slot beyond 20; the shipped world opens 2 (for VIP 5).
            GameServer.Server server = Client.EnterWorld(Client.Shipped + VIPTests.Vip5);
            try
            {
                WarehouseView view = Singleton<WarehouseView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/bottomright/btn_beibao");
                EngineLoop.Frames(5); // the bag's tabs start
                Client.Tap("ViewTree/MiddleLayer/BagView/function/ckb_store");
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
