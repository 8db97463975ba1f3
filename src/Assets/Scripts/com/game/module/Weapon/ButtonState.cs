/*
 * Weapon button states, implicit values 0 to 3 from GET to TAKE_OFF.
 */
namespace Assets.Scripts.com.game.module.Weapon
{
    public enum ButtonState
    {
        GET,
        ACTIVE,
        WEAR,
        TAKE_OFF
    }
}
