namespace Com.Game.Module.Story
{
    /// <summary>Entry "hp_change" of a story script.</summary>
    public class ScriptHpChangeEntry : ScriptBaseEntry
    {
    }
}
