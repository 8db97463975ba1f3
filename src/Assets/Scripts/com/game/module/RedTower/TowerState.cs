/*
 * Byte-sized stages 0 to 2, in the order open, going, over.
 */
namespace Assets.Scripts.com.game.module.RedTower
{
    /// <summary>
    /// 爬塔状态
    /// </summary>
    public enum TowerState:byte
    {
        open = 0,

        going = 1,

        over = 2
    }
}
