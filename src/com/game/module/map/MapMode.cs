using com.game.module.test;

namespace com.game.module.map
{
    public class MapMode : BaseMode<MapMode>
    {
    }
}
