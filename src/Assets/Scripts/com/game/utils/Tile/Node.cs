namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>A tile of the map grid: column x, row y.</summary>
    public class Node
    {
        public int x;
        public int y;

        public Node(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
