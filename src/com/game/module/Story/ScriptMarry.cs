namespace Com.Game.Module.Story
{
    /// <summary>Entry "marriage_start" of a story script.</summary>
    public class ScriptMarry : ScriptBaseEntry
    {
    }
}
