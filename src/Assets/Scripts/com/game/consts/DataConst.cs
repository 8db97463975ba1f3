namespace Assets.Scripts.com.game.consts
{
    public class DataConst
    {
        /// <summary>The magic loop mode's update codes (MagicLoopMode.UPDATE_MAGICLOOP_INFO, UPDATE_MAGICLOOP_UPGRADE).</summary>
        public enum loopTypeConst
        {
            ALLData = 1,
            PointData = 2
        }
    }
}
