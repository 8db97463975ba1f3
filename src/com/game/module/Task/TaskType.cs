/*
 * Task categories numbered 1 to 10, where Max is itself a member, one above ZhiXian.
 */
namespace com.game.module.Task
{
    public enum TaskType
    {
        Main = 1,
        Week = 2,
        Guild = 3,
        Map = 4,
        Practice = 5,
        Exp = 6,
        Reward = 7,
        SilkRoad = 8,
        ZhiXian = 9,
        Max = 10
    }
}
