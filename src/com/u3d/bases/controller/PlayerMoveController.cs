namespace com.u3d.bases.controller
{
    /// <summary>A player's move controller; players move as MoveControllerBase moves any role.</summary>
    public class PlayerMoveController : MoveControllerBase
    {
    }
}
