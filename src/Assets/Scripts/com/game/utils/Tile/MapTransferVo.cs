namespace Assets.Scripts.com.game.utils.Tile
{
    public class MapTransferVo
    {
    }
}
