namespace Com.Game.Module.Copy
{
    /// <summary>VIP functions whose lowest VIP grade the sweep asks for.</summary>
    public enum FunctionId
    {
        COPY_SINGLE_FAST_FIGHT = 1,
        COPY_NUM_FAST_FIGHT = 2
    }
}
