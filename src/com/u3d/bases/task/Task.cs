namespace com.u3d.bases.task
{
    /// <summary>The task a TaskCallback is given; no caller reads anything from it.</summary>
    public class Task
    {
    }
}
