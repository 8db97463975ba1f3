namespace Com.Game.Module.Story
{
    /// <summary>Entry "fight_stage" of a story script.</summary>
    public class ScriptFightStageEntry : ScriptBaseEntry
    {
    }
}
