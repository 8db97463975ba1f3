using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>The fast fight (sweep) view.</summary>
    public class FastFightView : BaseView<FastFightView>
    {
        /// <summary>The guild animal pray count taken before a pray copy's sweep request; 0 for other copies.</summary>
        public short oldPrayCount;
    }
}
