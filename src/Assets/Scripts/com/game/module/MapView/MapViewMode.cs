/*
 * Map view mode that adds nothing to BaseMode.
 */
using com.game.module.test;

namespace Assets.Scripts.com.game.module.MapView
{
    class MapViewMode : BaseMode<MapViewMode>
    {
    }
}
