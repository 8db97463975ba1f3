using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    /// <summary>No reply of this module exists in Proto, so it registers no handler.</summary>
    public class GoldHitControl : BaseControl<GoldHitControl>
    {
    }
}
