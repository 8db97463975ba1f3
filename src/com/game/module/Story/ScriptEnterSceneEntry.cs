namespace Com.Game.Module.Story
{
    /// <summary>Entry "enter_scene" of a story script.</summary>
    public class ScriptEnterSceneEntry : ScriptBaseEntry
    {
    }
}
