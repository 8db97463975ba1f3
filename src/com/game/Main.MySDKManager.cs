/*
 * Gives the game one static entry point for SDK calls. Every method appends a record of its name,
 * and sometimes its key argument, to SdkCalls. SDKPay also answers payCallback at once with a
 * fixed result.
 */
using LitJson;

namespace com.game
{
    public partial class Main
    {
        /// <summary>
        /// The game's door to the publisher's SDK (stubs/Assets/SDKManager): each call goes to the
        /// SDK stand-in's record; no SDK is present, so nobody is signed in and a payment comes
        /// back unpaid.
        /// </summary>
        public static class MySDKManager
        {
            /// <summary>
            /// Set by callers before SDKPay; while it is null, SDKPay only records the call.
            /// </summary>
            public static System.Action<JsonData> payCallback;

            public static string SDKType
            {
                get { return Assets.Plugins.SDKManager.SDKType.GetValue(); }
            }

            public static void extFunc(string name, string json)
            {
                // Only the name is recorded; json is not kept.
                SdkCalls.Add("extFunc " + name);
            }

            public static void SDKLogout()
            {
                SdkCalls.Add("SDKLogout");
            }

            public static void SDKUserCenter()
            {
                SdkCalls.Add("SDKUserCenter");
            }

            public static void SetGoodsCode(string json)
            {
                SdkCalls.Add("SetGoodsCode");
            }

            public static void SDKPay(Assets.Plugins.SDKManager.SDKPayData data)
            {
                SdkCalls.Add("SDKPay " + data.productId);
                // The callback runs synchronously inside SDKPay, before it returns, with retCode
                // "-1" and saveNum "0" as JSON strings, the same for every product.
                if (payCallback != null) payCallback(JsonMapper.ToObject("{\"retCode\":\"-1\",\"saveNum\":\"0\"}"));
            }

            public static void FacebookShare(string name, string url, string text)
            {
                SdkCalls.Add("FacebookShare " + name);
            }

            public static void SDKEnterScene(string json)
            {
                SdkCalls.Add("SDKEnterScene");
            }

            public static void SDKRoleUpgrade(string json)
            {
                SdkCalls.Add("SDKRoleUpgrade");
            }

            public static void SDKUploadScore(string type, string score)
            {
                // type and score are recorded joined by spaces, for example "SDKUploadScore level
                // 12".
                SdkCalls.Add("SDKUploadScore " + type + " " + score);
            }
        }
    }
}
