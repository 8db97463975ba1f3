namespace com.u3d.bases.controller
{
    public class PlayerBeAttackedController : BeAttackedControllerBase
    {
    }
}
