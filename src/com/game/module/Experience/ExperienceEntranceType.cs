namespace com.game.module.Experience
{
    /// <summary>Entrances of the job duel on the experience panel, by function id (UIGuideConst UI_JOBDUEL, _BET, _FINALS).</summary>
    public class ExperienceEntranceType
    {
        public const int JobDuelApply = 248;
        public const int JobDuelBet = 249;
        public const int JobDuelMyVs = 250;
    }
}
