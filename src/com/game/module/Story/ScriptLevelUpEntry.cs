namespace Com.Game.Module.Story
{
    /// <summary>Entry "level_up" of a story script.</summary>
    public class ScriptLevelUpEntry : ScriptBaseEntry
    {
    }
}
