namespace com.game.autoroad
{
    public class RunPathVo
    {
    }
}
