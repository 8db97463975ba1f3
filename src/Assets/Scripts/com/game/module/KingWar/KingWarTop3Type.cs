/*
 * Selects between the rank and finals top-three lists, as 0 and 1.
 */
namespace Assets.Scripts.com.game.module.KingWar
{
    public enum KingWarTop3Type
    {
        rank = 0,
        finals = 1
    }
}
