namespace com.u3d.bases
{
    /// <summary>Kinds of maps (SysMapVo.type) that the roles' controllers tell apart.</summary>
    public class MapType
    {
        public const int CITY = 1;
        public const int WILD = 10;
        public const int KING_WAR = 11;
        public const int CROSS_SERVER_PVP = 12;
        public const int SCENE_OF_SINGLE_4 = 13;
    }
}
