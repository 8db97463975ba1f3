namespace com.u3d.bases
{
    /// <summary>The action states a walking role goes through (ActionMgr.State).</summary>
    public class AvatarConstant
    {
        public const int STAND = ActionState.IDLE;
        public const int RUN = ActionState.RUN;
        public const int SKILL_READY = ActionState.ATTACK1;
        public const int DEAD = ActionState.DEATH;
    }
}
