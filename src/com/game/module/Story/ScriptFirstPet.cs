namespace Com.Game.Module.Story
{
    /// <summary>Entry "first_pet" of a story script.</summary>
    public class ScriptFirstPet : ScriptBaseEntry
    {
    }
}
