namespace com.game.module.Guide.GuideLogic
{
    /// <summary>Tutorial ids that views start themselves; each equals its GuideType id.</summary>
    public class GuideModuleType
    {
        public const int WAREHOUSE = GuideType.GuideWareHouse;
    }
}
