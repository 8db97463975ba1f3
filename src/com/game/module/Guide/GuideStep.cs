namespace com.game.module.Guide
{
    /// <summary>
    /// Tutorial ids of the first equipment merge steps, compared with GuideManager.CurrentGuideType;
    /// they continue the 18x range of GuideType.
    /// </summary>
    public class GuideStep
    {
        public const int FistMergeEquip = 189;
        public const int FistMergeEquipLV = 190;
    }
}
