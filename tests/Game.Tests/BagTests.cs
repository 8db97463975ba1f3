using com.game;
using com.game.module.Bag;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class BagTests
    {
        [Fact]
        public void GoodsSourceListsTheStagesOfThePanelsKindThatDropTheGoods()
        {
            // Stage 29901 (an elite stage, subtype 1) shows item 1001 among its drops.
            GameServer.Server server = Client.Serve("");
            try
            {
                Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(12, null, 1001, null);
                GoodsSourceView view = Singleton<GoodsSourceView>.Instance;
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(1);

                Transform root = view.gameObject.transform;
                Assert.Contains("item_1001", root.Find("lab_goodsName").GetComponent<UILabel>().text);
                Transform row = root.Find("panel/gr_list/29901");
                Assert.Equal("chapter_29800", row.Find("num").GetComponent<UILabel>().text);
                Assert.Equal("3001", row.Find("fbicn").GetComponent<UISprite>().spriteName);
                Assert.False(root.Find("panel/lab_desc").gameObject.activeSelf);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
