// Stand-in for the publisher's share SDK (CPFCShareSdk): nothing is shared here, so the callback that a
// finished share would run is kept and never called.
public static class CPFCShareSdk
{
    public delegate void ShareCallbackDelegate();
    public static ShareCallbackDelegate ShareCallback;
}
