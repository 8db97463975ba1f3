namespace Com.Game.Module.Story
{
    /// <summary>Entry "hero_arrive_area" of a story script.</summary>
    public class ScriptHeroArriveAreaEntry : ScriptBaseEntry
    {
    }
}
