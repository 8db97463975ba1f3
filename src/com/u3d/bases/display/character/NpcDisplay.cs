namespace com.u3d.bases.display.character
{
    /// <summary>An NPC of the map's elements; it takes the actions of ActionDisplay.</summary>
    public class NpcDisplay : ActionDisplay
    {
    }
}
