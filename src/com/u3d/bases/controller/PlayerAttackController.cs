using com.game.module.fight.vo;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// Plays a player's queued actions one a frame: a death at once, an attack with the basic
    /// skill facing its target, a run to its destination.
    /// </summary>
    public class PlayerAttackController : AttackControllerBase
    {
        private void Update()
        {
            if (AttackList.Count == 0 || MeController == null)
            {
                return;
            }
            CurVo = AttackList[0];
            AttackList.RemoveAt(0);
            switch (CurVo.ActionType)
            {
                case "death":
                    AttackList.Clear();
                    MeController.DoDeath();
                    break;
                case "attack":
                    if (MeController.Me.GoBase != null && CurVo.TargetPoint != UnityEngine.Vector3.zero)
                    {
                        MeController.Me.GoBase.transform.LookAt(CurVo.TargetPoint);
                    }
                    MeController.SkillController.RequestUseSkill(0);
                    break;
                case "run":
                    MeController.MoveTo(CurVo.RunDestination.x, CurVo.RunDestination.y);
                    break;
            }
        }
    }
}
