using UnityEngine;

namespace com.game.module.fight.vo
{
    /// <summary>
    /// One action queued on a role's attack controller: "attack", "injured", "death" or a run to
    /// RunDestination; TargetPoint is what an attack faces.
    /// </summary>
    public class ActionVo
    {
        public string ActionType;
        public Vector3 RunDestination;
        public Vector3 TargetPoint;
    }
}
