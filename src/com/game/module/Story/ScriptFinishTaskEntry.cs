namespace Com.Game.Module.Story
{
    /// <summary>Entry "quest_finished" of a story script.</summary>
    public class ScriptFinishTaskEntry : ScriptBaseEntry
    {
    }
}
