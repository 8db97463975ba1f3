namespace com.game.consts
{
    /// <summary>Enums shared across modules.</summary>
    public class AllEnum
    {
        /// <summary>Codes SkillMode raises with dataUpdatedWithParam, read by SkillNewView.</summary>
        public enum SkillModelEventsType
        {
            LearnNormalSkill = 1,
            UpdatePet = 5,
            RefinePointUpdate = 3,
            LearnRefineSkill = 4,
        }
    }
}
