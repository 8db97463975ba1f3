/*
 * Cooldown kinds numbered 0 to 3: Normal, DIE, QUIT and ActOver.
 */
namespace Assets.Scripts.com.game.module.KingWar
{
    public enum CDType
    {
        Normal = 0,
        DIE = 1,
        QUIT = 2,
        ActOver = 3
    }
}
