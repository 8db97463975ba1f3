namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>
    /// One element placed on a map (a start or born point, an NPC, a monster, a trap of the
    /// background, a barrier), at x and z in world units. A barrier closes the tiles listed in
    /// barriersX/barriersZ with a wall from point 1 to point 2 until its monster wave is done.
    /// </summary>
    public class MapElementVo
    {
        public int id;
        public int itemType;
        public float x;
        public float z;
        public int monsterBarrierGroup;
        public int[] barriersX = new int[0];
        public int[] barriersZ = new int[0];
        public float barrierPt1X;
        public float barrierPt1Z;
        public float barrierPt2X;
        public float barrierPt2Z;
        /// <summary>Where the player stands to open the barrier, and how near is near enough.</summary>
        public float openPtX;
        public float openPtZ;
        public float openPtDistance;
    }
}
