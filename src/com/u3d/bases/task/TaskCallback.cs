/*
 * Callback that receives the Task it concerns and returns nothing.
 */
namespace com.u3d.bases.task
{
    public delegate void TaskCallback(Task task);
}
