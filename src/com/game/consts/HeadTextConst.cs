namespace com.game.consts
{
    /// <summary>The usual arguments of HeadInfoItemManager.ShowHeadInfoByTarget: sign, direction, show time, label size.</summary>
    public class HeadTextConst
    {
        public const int Style_Default = 1;
        public const int Size_Default = 4;
        public const float Life_Default = 2f;
        public const int Grade_Default = 32;
    }
}
