using com.game.module.test;

namespace com.game.module.map
{
    public class MapControl : BaseControl<MapControl>
    {
    }
}
