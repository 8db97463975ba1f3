using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// A player's fighting AI: with the AI on (or half on while the player leaves the controls
    /// alone) it walks to the nearest enemy and casts its skills there as their cooldowns end.
    /// </summary>
    public class JianShiAiController : AiControllerBase
    {
        /// <summary>How near (world units) the AI looks for an enemy.</summary>
        private const float SearchDistance = 12f;
        /// <summary>Within this distance the role attacks instead of walking.</summary>
        private const float AttackDistance = 1.5f;

        protected PlayerVo _mePlayerVo;
        protected bool _canUseSkill = true;

        private void Start()
        {
            _mePlayerVo = MeController.Me.GetMeVoByType<PlayerVo>();
            Init();
        }

        private void Update()
        {
            if (MeController == null || MeController.Me == null || _mePlayerVo == null)
            {
                return;
            }
            if (IsAi || (isHalfAi && CheckCanHalfAi()))
            {
                Fight();
            }
            UpdateOther();
        }

        private void Fight()
        {
            SkillController skills = MeController.SkillController;
            if (_mePlayerVo.CurHp == 0 || skills == null)
            {
                return;
            }
            ActionDisplay enemy = skills.FindNearestEnemy(SearchDistance, null);
            if (enemy == null)
            {
                return;
            }
            Vector3 pos = enemy.GoBase.transform.position;
            if (Vector3.Distance(pos, transform.position) > AttackDistance)
            {
                if (!MeController.IsWalking)
                {
                    MeController.MoveTo(pos.x, pos.z, null, true);
                }
                return;
            }
            if (MeController.IsWalking)
            {
                MeController.StopWalk(false);
            }
            skills.LockEnemy = enemy;
            if (_canUseSkill)
            {
                for (int i = skills.LearnedSkillList.Count - 1; i > 0; i--)
                {
                    if (skills.IsSkillCdReady(i))
                    {
                        skills.RequestUseSkill(i);
                        return;
                    }
                }
            }
            skills.RequestUseSkill(0);
        }
    }
}
