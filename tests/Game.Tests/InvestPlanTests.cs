using com.game.module.InvestPlan;
using com.game.module.test;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("AppNet")]
    public class InvestPlanTests
    {
        [Fact]
        public void InvestViewOpensThePlansAndTheServersPlanInfoMarksTheClaimableOneUntilClaimed()
        {
            // The shipped world: the pay rankings come unasked on entering; plan 1001 has one entry ready
            // to claim (state 1), which its row's button claims (29.13). "Get stronger"'s gold page leads
            // to the plans (the invest button is hidden while payment is closed).
            GameServer.Server server = Client.EnterWorld(Client.Shipped);
            try
            {
                InvestPlanMode mode = Singleton<InvestPlanMode>.Instance;
                Client.Frames(() => mode.ListPayRank != null);
                Client.Tap("ViewTree/BaseLayer/MainView/topleft/btn_bq");
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/IWantStrong/function/chb_3"));
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/IWantStrong/Container/grid/showMsg(Clone)/btn_go"));
                InvestPlanMainView view = Singleton<InvestPlanMainView>.Instance;
                EngineLoop.click(Client.Shown("ViewTree/MiddleLayer/InvestPlanView/function/grid/1001"));
                Client.Frames(() => Singleton<InvestPlanView>.Instance.IsOpened && mode.HasInvestPlanReward(1001));

                Assert.True(view.IsOpened);
                Assert.False(mode.InvestAllGet);
                Transform tab = view.gameObject.transform.Find("function/grid/1001");
                Assert.Equal("invest_1001", tab.Find("name").GetComponent<UILabel>().text);
                Assert.True(tab.Find("hhhd").gameObject.activeSelf);
                // The selected plan's page shows its price.
                Assert.Equal("10", Singleton<InvestPlanView>.Instance.gameObject.transform.Find("head/lingshi").GetComponent<UILabel>().text);
                string row = "ViewTree/MiddleLayer/InvestPlanView/investplan/scrollView/grid/item/";
                Client.Tap(row + "btn_quxiao");
                Client.Shown(row + "hasget");
                Assert.False(EngineLoop.Find(row + "btn_quxiao").activeSelf);
                Assert.False(tab.Find("hhhd").gameObject.activeSelf);
                Client.Tap("ViewTree/MiddleLayer/InvestPlanView/btn_close");
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
