using System.Linq;
using Assets.Scripts.com.game.module.Week;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class WeekTests
    {
        [Fact]
        public void WeekTabShowsTheTimetableAndMarksTodaysColumn()
        {
            GameServer.Server server = Client.Serve(Client.Shipped);
            try
            {
                Client.EnterWorld(server);
                // The experience screen binds the view to its "week" child.
                GameObject screen = null;
                AssetManager.Instance.LoadAsset<GameObject>(Singleton<ExperienceView>.Instance.url, prefab => screen = Object.Instantiate(prefab));
                Client.Frames(() => screen != null);
                Transform template = screen.transform.Find("week/items/item");
                WeekView view = Singleton<WeekView>.Instance;
                view.gameObject = screen.transform.Find("week").gameObject;
                view.OpenView();
                EngineLoop.Frames(1);

                Transform first = template, second = template.parent.GetChild(1);
                Assert.Equal("week_mon_0", first.Find("1/Label").GetComponent<UILabel>().text);
                Assert.Equal("week_sun_12", second.Find("7/Label").GetComponent<UILabel>().text);
                string[] sprites = Enumerable.Range(0, 8).Select(i => first.Find(i.ToString()).GetComponent<UISprite>().spriteName).ToArray();
                Assert.Equal("liebiaodi1", sprites[0]);
                Assert.Single(sprites, "liebiaodi3");
                view.CloseView();
                Object.Destroy(screen);
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
