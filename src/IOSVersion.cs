/// <summary>
/// A const, so other assemblies bake in the value at compile time.
/// </summary>
public static class IOSVersion
{
    public const string IOS_BUNDLE_VERSION = "v1.0.4";
}
