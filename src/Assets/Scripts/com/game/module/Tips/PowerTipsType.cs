/*
 * Tip layouts: Power is 0, the enum's default value, and Simple is 1.
 */
namespace Assets.Scripts.com.game.module.Tips
{
    public enum PowerTipsType
    {
        Power=0,
        Simple=1,
    }
}
