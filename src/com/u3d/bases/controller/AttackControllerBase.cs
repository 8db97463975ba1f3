using System.Collections.Generic;
using com.game.module.fight.vo;
using com.u3d.bases.display.controler;
using UnityEngine;

namespace com.u3d.bases.controller
{
    /// <summary>
    /// The queue of actions a role plays one after another (attacks, hurts, death). The base
    /// class only keeps the queue; a subclass plays it and decides what it accepts.
    /// </summary>
    public class AttackControllerBase : MonoBehaviour
    {
        public ActionControler MeController;
        protected List<ActionVo> AttackList = new List<ActionVo>();
        /// <summary>The action being played.</summary>
        protected ActionVo CurVo;

        /// <summary>Queues an action; isPush drops the queue and plays this one next.</summary>
        public virtual void AddAttackList(ActionVo vo, bool isPush = false)
        {
            if (isPush)
            {
                CurVo = null;
                AttackList.Clear();
            }
            AttackList.Add(vo);
        }

        public void RemoveAttackList()
        {
            CurVo = null;
            AttackList.Clear();
        }
    }
}
