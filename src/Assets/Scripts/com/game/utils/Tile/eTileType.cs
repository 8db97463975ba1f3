namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>Bit flags of one tile of a map (MapDataVo.tiles).</summary>
    public class eTileType
    {
        public const int WALKABLE = 1;
        public const int HALF_TRANSPARENT = 2;
    }
}
