namespace Com.Game.Module.Story
{
    /// <summary>Entry "exit_scene" of a story script.</summary>
    public class ScriptExitSceneEntry : ScriptBaseEntry
    {
    }
}
