namespace com.game.autoroad
{
    public class AutoRoad
    {
    }
}
