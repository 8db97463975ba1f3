namespace com.game.module.fight.vo
{
    public class ActionVo
    {
    }
}
