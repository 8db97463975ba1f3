using Assets.Scripts.com.game.module.Tips;
using com.game.module.test;
using Com.Game.Module.Tips;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TipsTests
    {
        [Fact]
        public void PressingAnItemShowsItsTipsAndLettingGoClosesThem()
        {
            GameServer.Server server = Client.Serve(Client.World);
            try
            {
                Client.EnterWorld(server);
                // An item slot as the screens make it, showing item 1001, with its tips registered.
                ItemContainer slot = new GameObject("TipsTests_slot").AddComponent<ItemContainer>().initContainer();
                slot.setGoods(1001);
                Singleton<TipsManager>.Instance.openTipsByGoodsId(1001, slot);
                GoodsTipsView view = GoodsTipsView.Instance;

                slot.onPress(slot.gameObject, true);
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(1);
                Assert.Contains("item_1001", view.gameObject.transform.Find("background/label_goods_name_value").GetComponent<UILabel>().text);
                Assert.Equal("item_1001_desc", view.gameObject.transform.Find("background/label_goods_tip").GetComponent<UILabel>().text);

                slot.onPress(slot.gameObject, false);
                Assert.False(view.IsOpened);
                Object.Destroy(slot.gameObject);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
