/*
 * Int-backed box states, Closed = 1 and Opened = 2.
 */
namespace Com.Game.Module.ClimbTower
{
    public enum BoxOpenState : int
    {
        Closed = 1,     //未打开
        Opened =2       //已打开
    }
}
