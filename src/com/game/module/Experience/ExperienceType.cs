namespace com.game.module.Experience
{
    /// <summary>Activity buttons of the experience panel by their function ids (UIGuideConst): 74 random boss lord, 195 cross-server boss.</summary>
    public enum ExperienceType
    {
        RANDOM_BOSS = 74,
        进入王朝血战 = 195,
    }
}
