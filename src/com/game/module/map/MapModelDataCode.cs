namespace com.game.module.map
{
    /// <summary>Codes of MapMode's DataUpdate, in its 40000 range (40000, 40010 are used as numbers).</summary>
    public enum MapModelDataCode
    {
        MAPS_NPC = 40001,
    }
}
