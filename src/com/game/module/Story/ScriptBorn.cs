namespace Com.Game.Module.Story
{
    /// <summary>Entry "born" of a story script.</summary>
    public class ScriptBorn : ScriptBaseEntry
    {
    }
}
