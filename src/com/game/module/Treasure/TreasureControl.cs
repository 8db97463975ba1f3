using com.game.module.test;

namespace Com.Game.Module.Treasure
{
    /// <summary>
    /// The treasure's control, built with the others at start; the protocol has no reply of this
    /// module (the guild treasure is GuildTreasureControl's), so it registers none.
    /// </summary>
    public class TreasureControl : BaseControl<TreasureControl>
    {
    }
}
