namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>
    /// A transfer point of a map at x, z (tiles tx, ty) that leads to map tar_Map, arriving at
    /// tile tar_tx, tar_ty there; id is its row of the transfer table (SysTransPosVo).
    /// </summary>
    public class MapTransferVo
    {
        public int id;
        public uint tar_Map;
        public float x;
        public float z;
        public int tx;
        public int ty;
        public int tar_tx;
        public int tar_ty;
        /// <summary>A dungeon's entry rather than a way to another map.</summary>
        public bool isCopyPoint;
    }
}
