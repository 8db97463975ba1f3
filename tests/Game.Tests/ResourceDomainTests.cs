using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ResourceDomainTests
    {
        [Fact]
        public void ResourceDomainViewShowsTheWorkersTheServerPushed()
        {
            // Pushed on entering: 3 of 5 workers busy.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            const string view = "ViewTree/MiddleLayer/ResourceDomainView";
            try
            {
                // Get stronger's level page: its fourth row, the resource domain (191).
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/function/chb_2");
                Client.TapShown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)#3/btn_go");
                Client.Frames(() => EngineLoop.Find(view + "/Panel1/left/worker/txt")?.GetComponent<UILabel>().text == "3/5");

                Assert.Equal((byte)3, Reach.Get(Reach.Instance("com.game.module.ResourceDomain.ResourceDomainMode"), "workerNum"));
                Assert.Equal("3/5", EngineLoop.Find(view + "/Panel1/left/worker/txt").GetComponent<UILabel>().text);

                // The hire at price 4761's diamonds: its confirm's OK asks 90.3, and the workers come anew (90.2: 3 of 6).
                Client.Tap(view + "/Panel1/left/worker/add");
                Client.TapShown("ViewTree/ConfirmView(Clone)/tanchuang1/btn_queding");
                Client.Frames(() => EngineLoop.Find(view + "/Panel1/left/worker/txt").GetComponent<UILabel>().text == "3/6");
                Assert.Equal("3/6", EngineLoop.Find(view + "/Panel1/left/worker/txt").GetComponent<UILabel>().text);
            }
            finally
            {
                EngineLoop.click(EngineLoop.Find(view + "/Panel1/btn_close"));
                Client.Stop(server);
            }
        }
    }
}
