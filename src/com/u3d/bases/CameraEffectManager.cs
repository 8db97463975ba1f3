using com.game.module.map;
using com.game.module.test;

namespace com.u3d.bases
{
    /// <summary>Effects on the map's camera.</summary>
    public static class CameraEffectManager
    {
        /// <summary>Shakes the map's camera by strength (world units) for time seconds.</summary>
        public static void TweenShakeCamera(float strength, float time)
        {
            var camera = Singleton<MapControl>.Instance.MyCamera;
            if (camera != null)
            {
                camera.Shake(strength, time);
            }
        }
    }
}
