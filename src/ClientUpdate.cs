using UnityEngine;

/// <summary>
/// The client's version as the settings screen shows it: no resource update is in the tree, so
/// the local version is the installed package's own (IOSVersion on iOS, AndroidVersion elsewhere).
/// </summary>
public static class ClientUpdate
{
    public static string localVersionStr
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer ? IOSVersion.IOS_BUNDLE_VERSION : AndroidVersion.VERSION; }
    }
}
