namespace com.game.module.battle
{
    /// <summary>Body change (transformation) of the player.</summary>
    public class SwitchBody
    {
        /// <summary>
        /// DisplayVo.ChangedTriggerType: 0 task, 1 pet skill (EntityConst.CHANGED_TRIGGER_TYPE_SKILL),
        /// 2 trap or story, 3 the change-card buff, which lasts a set time.
        /// </summary>
        public enum TriggerType
        {
            TIME_TYPE = 3,
        }
    }
}
