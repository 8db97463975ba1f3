namespace com.u3d.bases
{
    /// <summary>The size of a map tile: world units per tile and tiles per world unit.</summary>
    public class MapProxy
    {
        public const float TILE_PIXEL_WIDTH = 0.62225395f;
        public const float X_CHANGE_TO_TILE = 1.6070609f;
    }
}
