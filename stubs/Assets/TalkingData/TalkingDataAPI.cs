// Stand-in for the TalkingData analytics plug-in (Assets.Plugins.TalkDataAPI.TalkingDataAPI): the call is
// recorded in SdkCalls.log and sent nowhere.
namespace Assets.Plugins.TalkDataAPI
{
    public static class TalkingDataAPI
    {
        public static void tkLogin(string accountId, int accountType, string serverId) => SdkCalls.Add("TalkingData.tkLogin " + accountId + " " + serverId);
    }
}
