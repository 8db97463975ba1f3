namespace Com.Game.Module.Story
{
    /// <summary>Entry "quest_add" of a story script.</summary>
    public class ScriptReveiveTaskEntry : ScriptBaseEntry
    {
    }
}
