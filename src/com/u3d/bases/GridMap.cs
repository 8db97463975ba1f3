namespace com.u3d.bases
{
    /// <summary>The path grid: one cell is CELL_SIZE hundredths of a tile.</summary>
    public class GridMap
    {
        public const int CELL_SIZE = 100;
    }
}
