namespace com.u3d.bases.controller
{
    /// <summary>A player's death, as DeathController plays it for any role.</summary>
    public class PlayerDeathController : DeathController
    {
    }
}
