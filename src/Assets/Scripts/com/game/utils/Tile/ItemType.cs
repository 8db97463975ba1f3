namespace Assets.Scripts.com.game.utils.Tile
{
    /// <summary>What an element of a map's data is (MapElementVo.itemType).</summary>
    public enum ItemType
    {
        START_POINT = 1,
        BORN_POINT = 2,
        END_POINT = 3,
        NPC = 4,
        MONSTER = 5,
        BACKGROUND = 6,
        BARRIER = 7
    }
}
