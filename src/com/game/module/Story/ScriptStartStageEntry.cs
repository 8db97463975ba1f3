namespace Com.Game.Module.Story
{
    /// <summary>Entry "start_stage" of a story script.</summary>
    public class ScriptStartStageEntry : ScriptBaseEntry
    {
    }
}
