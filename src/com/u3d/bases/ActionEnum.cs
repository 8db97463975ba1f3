namespace com.u3d.bases
{
    /// <summary>Action states that a display sets itself back to (ActionMgr.State).</summary>
    public class ActionEnum
    {
        public const int STAND = ActionState.IDLE;
    }
}
