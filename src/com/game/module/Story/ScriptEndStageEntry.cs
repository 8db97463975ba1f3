namespace Com.Game.Module.Story
{
    /// <summary>Entry "end_stage" of a story script.</summary>
    public class ScriptEndStageEntry : ScriptBaseEntry
    {
    }
}
