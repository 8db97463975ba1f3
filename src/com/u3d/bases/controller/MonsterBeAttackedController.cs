namespace com.u3d.bases.controller
{
    /// <summary>A monster's reaction to being hit, as BeAttackedControllerBase gives any role.</summary>
    public class MonsterBeAttackedController : BeAttackedControllerBase
    {
    }
}
