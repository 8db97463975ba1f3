using LitJson;

namespace com.game
{
    public partial class Main
    {
        /// <summary>
        /// The game's door to the publisher's SDK. No SDK is present: the type is empty, nothing is
        /// signed in and nothing is paid.
        /// </summary>
        public static class MySDKManager
        {
            public static string SDKType = string.Empty;
            public delegate void PayCallback(JsonData data);
            public static PayCallback payCallback;

            public static void extFunc(string name, string json)
            {
            }

            public static void SDKLogout()
            {
            }

            public static void SDKUserCenter()
            {
            }

            public static void SetGoodsCode(string json)
            {
            }

            public static void SDKPay(Assets.Plugins.SDKManager.SDKPayData data)
            {
            }

            public static void FacebookShare(string name, string url, string text)
            {
            }

            public static void SDKEnterScene(string json)
            {
            }

            public static void SDKRoleUpgrade(string json)
            {
            }

            public static void SDKUploadScore(string type, string score)
            {
            }
        }
    }
}
