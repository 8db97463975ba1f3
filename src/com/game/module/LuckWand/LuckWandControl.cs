using com.game.module.test;

namespace Com.Game.Module.LuckWand
{
    /// <summary>
    /// The luck wand's control, built with the others at start; the protocol has no reply of this
    /// module, so it registers none.
    /// </summary>
    public class LuckWandControl : BaseControl<LuckWandControl>
    {
    }
}
