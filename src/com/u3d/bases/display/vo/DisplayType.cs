namespace com.u3d.bases.display.vo
{
    /// <summary>
    /// Types of the models shown in views rather than on the map: a player's figure, a shown
    /// item's model, a baby. They get a player's weapon, fashion and wing models like a player.
    /// </summary>
    public class DisplayType
    {
        public const int PlayerModle = 1000;
        public const int ShowModel = 1001;
        public const int BabyModle = 1002;
    }
}
