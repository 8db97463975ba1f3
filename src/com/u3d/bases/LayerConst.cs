namespace com.u3d.bases
{
    /// <summary>Sorting layers of the map's displays.</summary>
    public class LayerConst
    {
        public const string PLAYER = "Player";
    }
}
