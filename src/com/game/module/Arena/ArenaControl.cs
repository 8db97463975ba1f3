using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.Copy;
using UnityEngine;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// Ends one-to-one fights (PVP duel, king fights). No arena reply exists in Proto, so it
    /// registers no handler.
    /// </summary>
    public class ArenaControl : BaseControl<ArenaControl>
    {
        /// <summary>Success (0) plays effect 30002, any other result 30009; both then leave the copy.</summary>
        public void ReciveChallengeResult(byte result)
        {
            EffectMgr.Instance.CreateUIEffect(result == (byte)ChallengeResult.Success ? "30002" : "30009", Vector3.zero, ChallengeResultAnimCallBack);
        }

        void ChallengeResultAnimCallBack()
        {
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
            Singleton<ArenaFightView>.Instance.CloseView();
        }

        /// <summary>Called on every pet death; the arena sends no result request for it (none exists in Proto).</summary>
        public void OnePetDeath(PetDisplay petDisplay)
        {
        }
    }
}
