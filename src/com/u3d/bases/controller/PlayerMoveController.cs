namespace com.u3d.bases.controller
{
    public class PlayerMoveController : MoveControllerBase
    {
    }
}
