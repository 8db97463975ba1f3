namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>
    /// A transfer point of a map at x, z that leads to map tar_Map, arriving at tx, ty there;
    /// id is its row of the transfer table (SysTransPosVo).
    /// </summary>
    public class MapTransferVo
    {
        public int id;
        public uint tar_Map;
        public float x;
        public float z;
        public int tx;
        public int ty;
        /// <summary>A dungeon's entry rather than a way to another map.</summary>
        public bool isCopyPoint;
    }
}
