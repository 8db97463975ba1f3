/*
 * Opens the title window from the main view and checks its first tab, where title 801 is listed
 * first and shown on the left with its power and put-on caption. Wearing it waits for MeVo's
 * titleList to gain 801, after which the button caption changes. The time-limited tab then shows
 * title 401 and its remaining time. The finally removes 801 from MeVo's list so the worn title
 * does not carry into other tests.
 */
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
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                TitleView view = Singleton<TitleView>.Instance;
                Client.Tap("ViewTree/BaseLayer/MainView/function/function/nodes/grid/btn_title");
                // The titles the hero has (42.1) make the first one's button live.
                Client.Frames(() => view.IsOpened && Com.Game.Module.Role.RoleMode.Instance.titleList.Contains(801));
                // Two more frames after the titles arrive let the view rebuild its list and left
                // panel before they are read.
                EngineLoop.Frames(2);

                Assert.Equal("title_801", view.gameObject.transform.Find("right/grid/0/name").GetComponent<UILabel>().text);
                Assert.Equal("title_801", view.gameObject.transform.Find("left/name").GetComponent<UILabel>().text);
                Assert.Equal("+120", view.gameObject.transform.Find("left/zhanli").GetComponent<UILabel>().text);
                Assert.Equal("TitleView_200", view.gameObject.transform.Find("left/btn_ok").GetComponent<Button>().label.text);
                Assert.Equal("title_802", view.gameObject.transform.Find("right/grid/1/name").GetComponent<UILabel>().text);

                // Putting the title on (42.2) shows it over the hero; the time-limited tab shows the time left (42.1).
                EngineLoop.click(view.gameObject.transform.Find("left/btn_ok").gameObject);
                Client.Frames(() => com.game.vo.MeVo.instance.titleList.Contains(801));
                // After wearing, the same button switches to the TitleView_100 caption.
                Assert.Equal("TitleView_100", view.gameObject.transform.Find("left/btn_ok").GetComponent<Button>().label.text);
                EngineLoop.click(view.gameObject.transform.Find("menu/ckb_xs").gameObject);
                Assert.Equal("title_401", view.gameObject.transform.Find("left/name").GetComponent<UILabel>().text);
                // Waits 0.6 on the engine clock so the time label has been refreshed before it is
                // read.
                EngineLoop.Wait(0.6f);
                // The time label is a coloured key followed by the remaining time as 02:00:00.
                Assert.Equal("[279800]TitleView_500[-]02:00:00", view.gameObject.transform.Find("left/time").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                com.game.vo.MeVo.instance.titleList.Remove(801);
                Client.Stop(server);
            }
        }
    }
}
