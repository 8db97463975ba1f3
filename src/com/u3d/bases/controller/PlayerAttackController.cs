namespace com.u3d.bases.controller
{
    public class PlayerAttackController : AttackControllerBase
    {
    }
}
