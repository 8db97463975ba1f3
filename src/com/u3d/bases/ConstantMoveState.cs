namespace com.u3d.bases
{
    /// <summary>Whether a monster stands or walks (ActionMgr.State).</summary>
    public class ConstantMoveState
    {
        public const int IDLE = ActionState.IDLE;
        public const int MOVE = ActionState.RUN;
    }
}
