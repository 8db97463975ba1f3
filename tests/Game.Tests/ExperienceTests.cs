using Assets.Scripts.com.game.module.ZiFu;
using com.game.module.test;
using com.game.module.Experience;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class ExperienceTests
    {
        private const string View = "ViewTree/MiddleLayer/ExperienceView/";

        /// <summary>The titles of the shown rows of the experience screen's grid, in order.</summary>
        private static string Titles()
        {
            string titles = "";
            foreach (Transform row in EngineLoop.Find(View + "activitys/right/Grid").transform)
                if (row.gameObject.activeSelf) titles += row.Find("title").GetComponent<UILabel>().text + ";";
            return titles;
        }

        /// <summary>From the main screen: the experience button, the tab (ckb_rchd daily, ckb_xshd limited), then the join button of activity id's row.</summary>
        public static void Join(int id, string tab = "ckb_rchd")
        {
            Client.Tap("ViewTree/BaseLayer/MainView/left/btn_lilian");
            EngineLoop.click(Client.Shown(View + "left/" + tab));
            EngineLoop.Frame();
            foreach (Transform row in EngineLoop.Find(View + "activitys/right/Grid").transform)
                if (row.gameObject.activeSelf && row.Find("title").GetComponent<UILabel>().text == "daily_" + id)
                {
                    EngineLoop.click(row.Find("join").gameObject);
                    return;
                }
            throw new System.InvalidOperationException("no row daily_" + id);
        }

        [Fact]
        public void TheExperienceButtonListsTheActivitiesWithTheirCountsAndAChestIsClaimed()
        {
            // The shipped world: liveness 60, chest 20 claimed, the tower run once for 5 points and
            // adventure twice (its limit), the furnace with refinings left; the 60 chest is claimed.
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                ExperienceMode mode = Singleton<ExperienceMode>.Instance;
                Client.Frames(() => mode.CurLivenessValue == 60 && ZiFuMode.Instance.zifuInfo != null);
                Client.Tap("ViewTree/BaseLayer/MainView/left/btn_lilian");
                Client.Shown(View + "activitys/right/Grid/0");
                // Open before closed and finished last, then by order.
                Assert.Equal("daily_108;daily_19;daily_40;daily_181;daily_47;daily_53;daily_136;daily_137;daily_240;daily_129;daily_142;daily_266;daily_285;daily_141;daily_20;", Titles());
                Transform tower = EngineLoop.Find(View + "activitys/right/Grid/1").transform;
                Assert.Equal("daily_times: [FED600]1/3[-]", tower.Find("v0").GetComponent<UILabel>().text);
                Assert.Equal("ExperienceItem_400[FED600]5/20[-]", tower.Find("v1").GetComponent<UILabel>().text);

                Client.Tap(View + "left/ckb_xshd");
                Assert.Equal("daily_122;daily_45;daily_195;daily_219;daily_248;daily_276;daily_198;daily_199;", Titles());

                EngineLoop.click(EngineLoop.Find(View + "activitys/liveness/slider/items/60"));
                Client.Frames(() => mode.RewardInfo.ContainsKey(60));
                Assert.Equal(60, mode.GetRewardId);
                Assert.False(mode.IsShowTips);
                Client.Tap(View + "btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
