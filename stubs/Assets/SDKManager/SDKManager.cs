// Stand-in for the publisher's native SDK side (Assets.Plugins.SDKManager: SDKType, SDKPayData; and
// EngAndroidSDKManager, the English edition's Android SDK): no SDK is present. Each call is recorded in
// SdkCalls.log; the publisher code is empty, nobody is signed in, and a store query answers unpaid.
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Assets.Plugins.SDKManager
{
    public static class SDKType
    {
        // The publisher code that the native side reports; empty without one.
        public static string GetValue() => string.Empty;
    }

    // What the game hands to the publisher's payment.
    public class SDKPayData
    {
        public int amount;
        public string productId, productNum, productName;
        public string serverId, serverName, zoneId;
        public string roleId, roleName, roleLevel;
        public string extInfo, extInfo2, extInfo3;
        public string sandboxMode, channel;
        public int payMode;
    }
}

// The record of the calls made to the SDK stand-ins, newest last.
public static class SdkCalls
{
    public static readonly List<string> log = new List<string>();

    internal static void Add(string call)
    {
        log.Add(call);
        Debug.Log("[sdk] " + call);
    }
}

public class EngAndroidSDKManager
{
    static EngAndroidSDKManager instance;
    // Told the outcome of a store query.
    public System.Action<JsonData> payCallback;

    public static EngAndroidSDKManager GetInstance() => instance ?? (instance = new EngAndroidSDKManager());

    // No account was used on this device before.
    public void GetLastAccount(out string username, out string passwd)
    {
        SdkCalls.Add("GetLastAccount");
        username = string.Empty;
        passwd = string.Empty;
    }

    // The sign-in calls reach no service: nobody is signed in and no answer comes.
    public void CallLoginApi(string username, string passwd) => SdkCalls.Add("CallLoginApi " + username);
    public void CallFastLoginApi(string deviceId) => SdkCalls.Add("CallFastLoginApi " + deviceId);
    public void CallRegisterApi(string username, string passwd) => SdkCalls.Add("CallRegisterApi " + username);
    public void CallBindUserApi(string username, string passwd) => SdkCalls.Add("CallBindUserApi " + username);
    public void CallChgPswApi(string oldPasswd, string newPasswd) => SdkCalls.Add("CallChgPswApi");
    public void CallLoginCallback() => SdkCalls.Add("CallLoginCallback");
    public void FacebookLogin() => SdkCalls.Add("FacebookLogin");
    public void CompleteTutorial() => SdkCalls.Add("CompleteTutorial");
    public void ShowTip(string text) => SdkCalls.Add("ShowTip " + text);

    // Nothing was bought: the answer is unpaid.
    public void QueryInventory()
    {
        SdkCalls.Add("QueryInventory");
        payCallback?.Invoke(JsonMapper.ToObject("{\"retCode\":\"-1\",\"saveNum\":\"0\"}"));
    }
}
