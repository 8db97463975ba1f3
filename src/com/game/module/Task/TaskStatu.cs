/*
 * Task status values 1 to 3; default 0 matches no member of the enum.
 */
namespace com.game.module.Task
{
    public enum TaskStatu
    {
        StatuUnAccept = 1,
        StatuAccepted = 2,
        StatuFinished = 3
    }
}
