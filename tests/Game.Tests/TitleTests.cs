using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.Module.Title;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class TitleTests
    {
        [Fact]
        public void TitleButtonListsTheTitlesOfTheFirstTabWithTheFirstShown()
        {
            GameServer.Server server = Client.Serve(Client.World);
            try
            {
                Client.EnterWorld(server);
                // The art's tab bar: the self-made titles' tab first and on.
                TitleView view = Singleton<TitleView>.Instance;
                GameObject art = null;
                AssetManager.Instance.LoadAsset<GameObject>(view.url, prefab =>
                {
                    prefab.transform.Find("menu/ckb_diy").gameObject.AddComponent<UIToggle>().startsActive = true;
                    prefab.transform.Find("menu/ckb_ph").gameObject.AddComponent<UIToggle>();
                    art = prefab;
                });
                Client.Frames(() => art != null);
                EngineLoop.click(Singleton<MainFunctionView>.Instance.gameObject.transform.Find("function/nodes/grid/btn_title").gameObject);
                Client.Frames(() => view.IsOpened);
                EngineLoop.Frames(2);

                Assert.Equal("title_801", view.gameObject.transform.Find("right/grid/0/name").GetComponent<UILabel>().text);
                Assert.Equal("title_801", view.gameObject.transform.Find("left/name").GetComponent<UILabel>().text);
                Assert.Equal("+120", view.gameObject.transform.Find("left/zhanli").GetComponent<UILabel>().text);
                Assert.Equal("TitleView_200", view.gameObject.transform.Find("left/btn_ok").GetComponent<Button>().label.text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
