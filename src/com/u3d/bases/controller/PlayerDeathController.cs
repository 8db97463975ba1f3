using Assets.Scripts.com.game.module.King;
using com.game;
using com.game.module.BraveDuel;
using Com.Game.Module.Boss;
using com.game.module.JobDuel;
using com.game.module.SoulBoss;
using com.game.module.test;
using com.u3d.bases.display.character;
using Com.Game.Module.Adventure;
using Com.Game.Module.Arena;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.TeamCopy;

namespace com.u3d.bases.controller
{
    /// <summary>A player's death, as DeathController plays it for any role.</summary>
    public class PlayerDeathController : DeathController
    {
        private bool dead;

        /// <summary>
        /// A player whose HP is gone lies in the death state (which the modules read) till he stands
        /// again, and his fall is told once to the fight of the map: the duel's, the job duel's, the
        /// brave duel's, the adventure's or the king's challenge's result, a team copy's robot team, the
        /// world boss's or the soul boss's revive countdown (the local player's).
        /// </summary>
        protected override void CheckDeath()
        {
            if (MeBaseRoleVo == null || dead == (MeBaseRoleVo.CurHp == 0))
            {
                return;
            }
            dead = !dead;
            MeController.ACTControler?.SetImmediately(dead ? ActionState.NAME_DEATH : ActionState.NAME_IDLE);
            if (!dead)
            {
                return;
            }
            if (MapParser.Instance.IsPVPMap)
            {
                Singleton<PVPDuelControl>.Instance.PlayerDeath(MeController.Me as PlayerDisplay);
            }
            if (MapParser.Instance.IsJobDuel)
            {
                Singleton<JobDuelControl>.Instance.PlayerDeath(MeController.Me as PlayerDisplay);
            }
            if (MapParser.Instance.isBraveDuel)
            {
                Singleton<BraveDuelControl>.Instance.PlayerDeath(MeController.Me as PlayerDisplay);
            }
            if (MapParser.Instance.MapVo.type == 3 && MapParser.Instance.MapVo.subtype == 7)
            {
                Singleton<AdventureControl>.Instance.OneHeroDeath(MeController.Me as PlayerDisplay);
            }
            if (MapParser.Instance.MapVo.type == 3 && MapParser.Instance.MapVo.subtype == 8)
            {
                Singleton<KingMode>.Instance.SendChallengeResult((byte)(MeBaseRoleVo.Id == com.game.vo.MeVo.instance.Id ? ChallengeResult.Fail : ChallengeResult.Success));
            }
            if (MeBaseRoleVo.Id == com.game.vo.MeVo.instance.Id && MapParser.Instance.MapId == 40001)
            {
                Singleton<BossTipsView>.Instance.Revive();
            }
            if (MeBaseRoleVo.Id == com.game.vo.MeVo.instance.Id && MapParser.Instance.IsSoulBoss)
            {
                Singleton<SoulBossTipsView>.Instance.Revive();
            }
            if (Singleton<TeamCopyMode>.Instance.IsTeamCopyMap())
            {
                Singleton<TeamCopyMode>.Instance.PlayerDeath(MeController.Me);
            }
        }
    }
}
