namespace com.u3d.bases.controller
{
    /// <summary>A player's reaction to being hit, as BeAttackedControllerBase gives any role.</summary>
    public class PlayerBeAttackedController : BeAttackedControllerBase
    {
    }
}
