namespace com.u3d.bases.controller
{
    public class PlayerDeathController : DeathController
    {
    }
}
