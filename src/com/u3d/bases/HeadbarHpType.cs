namespace com.u3d.bases
{
    /// <summary>The style of a health bar over a head (ActionDisplay.SetGoHealthStyle).</summary>
    public enum HeadbarHpType
    {
        Mon = 0,
        Pet = 1
    }
}
