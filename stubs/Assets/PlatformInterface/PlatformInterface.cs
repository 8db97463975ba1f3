// Stand-in for the publisher's native platform interface (PlatformInterface): the call is recorded in
// SdkCalls.log and goes nowhere.
public static class PlatformInterface
{
    public static void payFeedback(string order) => SdkCalls.Add("PlatformInterface.payFeedback " + order);
}
