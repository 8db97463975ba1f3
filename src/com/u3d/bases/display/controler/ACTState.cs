namespace com.u3d.bases.display.controler
{
    /// <summary>Action states (ActionMgr.State) in which a role is free for a new order: standing, moving, resting to regain mana.</summary>
    public class ACTState
    {
        public const int STAND = ActionState.IDLE;
        public const int MOVE = ActionState.RUN;
        public const int ADDMP = ActionState.REST1;
    }
}
