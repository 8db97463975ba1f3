using com.game;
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
        public void InvestViewOpensThePlansAndTheServersPlanInfoMarksTheClaimableOne()
        {
            // The pay ranking list comes unasked on entering; plan 1001 (config) has one entry ready
            // to claim (state 1).
            GameServer.Server server = Client.Serve(Client.World + "reply 29.51 [ ]\non 29.11\nreply 29.11 bool true [ u16 1001 u16 1 u8 1 ]\n");
            try
            {
                Client.EnterWorld(server);
                InvestPlanMode mode = Singleton<InvestPlanMode>.Instance;
                Client.Frames(() => mode.ListPayRank != null);
                // The invest button (hidden while payment is closed) opens the plans so.
                Singleton<InvestPlanMainView>.Instance.OpenView(InvestPlanMainView.OpenType.Investplan);
                InvestPlanMainView view = Singleton<InvestPlanMainView>.Instance;
                Client.Frames(() => Singleton<InvestPlanView>.Instance.IsOpened && mode.HasInvestPlanReward(1001));

                Assert.True(view.IsOpened);
                Assert.False(mode.InvestAllGet);
                Transform tab = view.gameObject.transform.Find("function/grid/1001");
                Assert.Equal("invest_1001", tab.Find("name").GetComponent<UILabel>().text);
                Assert.True(tab.Find("hhhd").gameObject.activeSelf);
                // The selected plan's page shows its price.
                Assert.Equal("10", Singleton<InvestPlanView>.Instance.gameObject.transform.Find("head/lingshi").GetComponent<UILabel>().text);
                view.CloseView();
            }
            finally
            {
                Client.Stop(server);
            }
        }
    }
}
